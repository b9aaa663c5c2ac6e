/*
 * Holds a system of first-order ODEs given as text, with one equation per dependent variable.
 * Construction follows the same order as the single-equation class: dependent variable names are
 * registered in the evaluator, then constants, then each equation is compiled and passed to
 * CheckScalarFunctionReturn. F sets the independent variable, hands the state vector and names to
 * AssignScalarVariableValues, and evaluates every formula into the derivative vector.
 */
using Analytics.Formulae;
using Analytics.Variables;
using Extreme.Mathematics;

namespace ExtremeAnalytics.ODE
{
    public class AnalyticalODESystem: AnalyticalODEBase
    {
        #region Protected members
        protected string[] fNames;
        protected string[] dfunctions;
        protected Formula[] dformulae;

        protected override void AddFunctionVariable()
        {
            for (int n=fNames.Length, i=0; i<n; i++ ){
                evaluator.Add(fNames[i], 0);
            }
        }

        protected override void BuildEquation()
        {
            // One formula per equation string, kept at the same index, so df[i] in F comes from
            // dfunctions[i].
            int n = dfunctions.Length;
            dformulae = new Formula[n];
            for (int i = 0; i < n; i++)
            {
                dformulae[i] = evaluator.BuildFormula(dfunctions[i]);
                BaseTranslator.CheckScalarFunctionReturn(dformulae[i]);
            }
        }
        #endregion

        #region Public API
        /// <summary>
        /// Creates an Analytical ODE System
        /// </summary>
        /// <param name="vName">independent variable name</param>
        /// <param name="fNames">dependent variable names</param>
        /// <param name="equations">equation for each dependent variable</param>
        /// <param name="constants">constants used in the equations, if any</param>
        public AnalyticalODESystem(string vName, string[] fNames, string[] equations, Variable[] constants) : base(vName)
        {
            this.fNames = fNames;
            dfunctions = equations;
            AddFunctionVariable();
            AddConstants(constants);
            BuildEquation();
        }

        /// <summary>
        /// the names of the dependent variables
        /// </summary>
        public string[] FunctionNames
        {
            get
            {
                // Returns the stored array itself, not a copy, so a caller's edits change the
                // names F passes to AssignScalarVariableValues.
                return fNames;
            }
        }

        /// <summary>
        /// the equations for the dependent variables
        /// </summary>
        public string[] Equations
        {
            get
            {
                return dfunctions;
            }
        }

        public override Vector<double> F(double v, Vector<double> f, Vector<double> df)
        {
            int n = dfunctions.Length;
            // The length comes from the number of equations. With names ["x","y"], equations
            // ["y","-x"], v=0 and f=[1,2], df becomes [2,-1].
            if (df == null) df = Vector.Create<double>(n);
            Variable t = evaluator.Variables[vName];
            t.Value = v;
            BaseTranslator.AssignScalarVariableValues(evaluator, f, fNames);
            for (int i = 0; i < n; i++)
            {
                df[i] = (double)dformulae[i].Calculate();
            }
            return df;

        }
        #endregion
    }
}
