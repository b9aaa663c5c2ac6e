using System;

using Extreme.Mathematics;

using Analytics.Variables;
using Analytics.Formulae;

namespace ExtremeAnalytics.Calculus
{
    /// <summary>
    /// AnalyticalUnivariableFunction class creates single-valued functions which are similar
    /// to multi-valued basis functions in AnalyticalMultivariableFunctional, but it also can
    /// produce the derivative analytically.
    /// </summary>
    public class AnalyticalUnivariableFunction
    {
        protected Basis basis;
        protected string dfunction;
        protected Formula dformula;
        protected Exception derivativeError;

        /// <summary>
        /// A failure is kept and leaves dformula null, so Differentiate throws it later rather
        /// than here.
        /// </summary>
        protected virtual void CalculateDerivative()
        {
            try
            {
                dfunction = basis.Evaluator.Derivative(basis.Expression, basis.Variables[0]);
                dformula = basis.Evaluator.BuildFormula(dfunction);
            }
            catch(Exception exc)
            {
                derivativeError = exc;
            }
        }
       
        public AnalyticalUnivariableFunction(string vName, string F, Variable[] constants)
        {
            basis = new NonlinearScalarBasis(new string[] { vName }, null, constants, F);

            CalculateDerivative();
        }

        public Variable Constant(string cName)
        {
            return basis.Parameter(cName);
        }

        public string DerivativeExpression
        {
            get
            {
                return dfunction;
            }
        }

        public virtual double F(double v)
        {
            return basis.F(Vector.Create(new double[] { v }), null);
        }

        /// <summary>
        /// Only the variable is set before evaluating; the constants keep the values they hold in
        /// the translator.
        /// </summary>
        public virtual double Differentiate(double x)
        {
            if (dformula == null) throw derivativeError;

            Variable xVar = basis.Evaluator.Variables[basis.Variables[0]];

            xVar.Value = x;
            return (double)dformula.Calculate();
        }
    }
}
