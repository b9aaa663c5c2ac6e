using System;
using Analytics;
using Analytics.Functions;
using Analytics.Formulae;
using Analytics.Variables;
using Analytics.Syntactic;

using Extreme.Mathematics;

namespace ExtremeAnalytics.Calculus
{
    /// <summary>
    /// AnalyticalMultivariableFunctional class is used to build a multivariable function of the form
    /// F(vars; constants) analytically, rather than calculating it numerically, where constants are
    /// defined numerically through a Variable mechanism.
    /// 
    /// The key feature is the ability to calculate gradient at any point rather than using numerical 
    /// approximation.
    /// </summary>
    public class AnalyticalMultivariableFunctional
    {
        protected Basis basis;
        protected string[] dfunction;
        protected Formula[] dformula;
        protected Exception derivativeError;

        /// <summary>
        /// Builds one symbolic partial derivative per variable, in the order of Variables. Any
        /// failure leaves both arrays null and is kept, and Gradient then throws it.
        /// </summary>
        protected virtual void CalculateDerivative()
        {
            try
            {
                int dim = basis.Dimension;

                dfunction = new string[dim];
                dformula = new Formula[dim];

                string expr = basis.Expression;
                for (int i = 0; i < dim; i++)
                {
                    dfunction[i] = basis.Evaluator.Derivative(expr, basis.Variables[i]);
                    dformula[i] = basis.Evaluator.BuildFormula(dfunction[i]);
                }
            }
            catch(Exception exc)
            {
                dfunction = null;
                dformula = null;
                derivativeError = exc;
            }
        }

        public virtual double Evaluate(Vector<double> x)
        {
            return basis.F(x, null);
        }

        /// <summary>
        /// Only the variables are assigned; parameters keep their current values. x needs at least
        /// Dimension entries.
        /// </summary>
        public virtual Vector<double> Gradient(Vector<double> x)
        {
            if (dformula == null) throw derivativeError;

            int dim = basis.Dimension;

            Vector<double> grd = Vector.Create<double>(dim, delegate(int i) { return 0.0; });
            
            BaseTranslator.AssignScalarVariableValues(basis.Evaluator, x, basis.Variables);

            for (int i = 0; i < dim; i++)
            {
                grd[i] = (double)dformula[i].Calculate();
            }

            return grd;
        }


        /// <summary>
        /// Constants become translator parameters, and their values can be changed later through
        /// Constant.
        /// </summary>
        public AnalyticalMultivariableFunctional(string[] vNames, string F, Variable[] constants)
        {
            basis = new NonlinearScalarBasis(vNames, null, constants, F);

            CalculateDerivative();
        }

        public Variable Constant(string cName)
        {
            return basis.Parameter(cName);
        }

        public string[] GradientExpression
        {
            get
            {
                return dfunction;
            }
        }
    }
}
