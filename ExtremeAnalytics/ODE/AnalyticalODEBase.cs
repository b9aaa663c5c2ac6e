/*
 * Shared base for the text-defined ODE classes. The constructor creates the evaluator and
 * registers the independent variable at 0. Subclasses then add their dependent variables and
 * constants and build their formulas, and F reads values stored in that one evaluator.
 */
using Analytics.Variables;
using ExtremeAnalytics.Evaluation;
using Extreme.Mathematics;
using System;
using System.Linq;

namespace ExtremeAnalytics.ODE
{
    public abstract class AnalyticalODEBase
    {
        #region Protected members
        protected BaseTranslator evaluator;
        protected string[] cNames;
        protected string vName;
        protected abstract void AddFunctionVariable();
        protected abstract void BuildEquation();

        protected virtual void AddConstants(Variable[] constants)
        {
            // Reset first, so a null or empty constants array leaves cNames null, which makes
            // Constant return null for every name.
            cNames = null;
            if (constants== null || constants.Length == 0) return;
            int n = constants.Length;
            cNames = new string[n];
            for (int i=0; i<n; i++)
            {
                cNames[i] = constants[i].Name;
                evaluator.Add(constants[i]);
            }
        }

        protected AnalyticalODEBase(string vName)
        {
            this.vName = vName;
            evaluator = new Translator();
            evaluator.Add(vName, 0);
        }

        #endregion

        #region Public API

        public abstract Vector<double> F(double v, Vector<double> f, Vector<double> df);

        public Variable Constant(string cName)
        {
            if (cNames == null) return null;
            if (!cNames.Contains(cName)) return null;
            // Returns the evaluator's own variable, so setting its Value changes what later F
            // calls compute.
            return evaluator.Variables[cName];
        }

        public string VariableName
        {
            get
            {
                return vName;
            }
        }

        #endregion
    }
}
