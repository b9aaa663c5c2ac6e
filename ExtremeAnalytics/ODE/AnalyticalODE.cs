/*
 * Wraps a single first-order ODE whose right-hand side is given as text. The constructor registers
 * the dependent function name and any constants with the evaluator, then compiles the equation. F
 * writes the independent and dependent values into the evaluator before calculating the
 * derivative.
 */
using Analytics.Formulae;
using Analytics.Variables;
using Extreme.Mathematics;

namespace ExtremeAnalytics.ODE
{
    public class AnalyticalODE : AnalyticalODEBase
    {
        #region Protected members

        protected string fName;
        protected string dfunction;
        protected Formula dformula;

        protected override void AddFunctionVariable()
        {
            evaluator.Add(fName, 0);
        }

        protected override void BuildEquation()
        {
            // Built only after the function variable and constants are added, so the names the
            // equation uses are already in the evaluator.
            dformula = evaluator.BuildFormula(dfunction);
            BaseTranslator.CheckScalarFunctionReturn(dformula);
        }

        #endregion

        #region Public API

        /// <summary>
        /// Creates an Analytical ODE.
        /// </summary>
        public AnalyticalODE(string vName, string fName, string equation, Variable[] constants):base(vName)
        {
            this.fName = fName;
            dfunction = equation;
            AddFunctionVariable();
            AddConstants(constants);
            BuildEquation();
        }

        public override Vector<double> F(double v, Vector<double> f, Vector<double> df)
        {
            // The result is written into the caller's vector when one is given, otherwise into a
            // new one-element vector. Only f[0] is read: with vName t, fName y, equation "t*y",
            // v=2 and f=[3], df[0] is 6.
            if (df == null) df = Vector.Create<double>(1);
            
            Variable t = evaluator.Variables[vName];
            Variable u = evaluator.Variables[fName];
            t.Value = v;
            u.Value = f[0];
            df[0] = (double)dformula.Calculate();
            return df;
        }

        public string FunctionName
        {
            get
            {
                return fName;
            }
        }

        public string Equation
        {
            get
            {
                return dfunction;
            }
        }
        #endregion
    }
}
