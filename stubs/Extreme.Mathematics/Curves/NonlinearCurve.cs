// Stands in for the outside numerics library that the project calls: a small working
// replacement written for this project, with only the members the project uses.
using Extreme.Mathematics.LinearAlgebra;

namespace Extreme.Mathematics.Curves
{
    /// <summary>A curve of one variable that depends nonlinearly on its parameters.</summary>
    public abstract class NonlinearCurve
    {
        /// <summary>Makes a curve with the given number of parameters, all zero.</summary>
        protected NonlinearCurve(int parameterCount)
        {
            Parameters = Vector.Create<double>(parameterCount);
        }

        /// <summary>The parameters; ValueAt reads them.</summary>
        public Vector<double> Parameters { get; }

        /// <summary>The value of the curve at x for the current parameters.</summary>
        public abstract double ValueAt(double x);

        /// <summary>The slope at x; by default a central difference of ValueAt.</summary>
        public virtual double SlopeAt(double x)
        {
            double h = Differences.Step(x);
            double xPlus = x + h, xMinus = x - h;
            return (ValueAt(xPlus) - ValueAt(xMinus)) / (xPlus - xMinus);
        }

        /// <summary>
        /// Fills values[i] with the derivative of ValueAt(x) with respect to Parameters[i]; by default
        /// a central difference, each parameter being restored afterwards.
        /// </summary>
        public virtual void FillPartialDerivatives(double x, DenseVector<double> values)
        {
            for (int i = 0; i < Parameters.Length; i++)
            {
                double p = Parameters[i];
                double h = Differences.Step(p);
                double pPlus = p + h, pMinus = p - h;
                try
                {
                    Parameters[i] = pPlus;
                    double fPlus = ValueAt(x);
                    Parameters[i] = pMinus;
                    double fMinus = ValueAt(x);
                    values[i] = (fPlus - fMinus) / (pPlus - pMinus);
                }
                finally
                {
                    Parameters[i] = p;
                }
            }
        }
    }
}
