// Stands in for the outside numerics library that the project calls: a small working
// replacement written for this project, with only the members the project uses.
using System;
using Extreme.Mathematics.LinearAlgebra;

namespace Extreme.Mathematics.Curves
{
    /// <summary>A set of functions of one variable, as used for linear curve fitting.</summary>
    public abstract class FunctionBasis
    {
        private readonly int length;

        /// <summary>Makes a basis of the given number of functions.</summary>
        protected FunctionBasis(int length)
        {
            this.length = length;
        }

        /// <summary>Fills values[i] with the value of function i at x.</summary>
        public abstract void FillValues(double x, DenseVector<double> values);

        /// <summary>
        /// Fills values[i] with the derivative of function i at x; by default a central difference
        /// of FillValues.
        /// </summary>
        public virtual void FillDerivatives(double x, DenseVector<double> values)
        {
            double h = Differences.Step(x);
            double xPlus = x + h, xMinus = x - h;
            DenseVector<double> plus = Vector.Create<double>(length);
            DenseVector<double> minus = Vector.Create<double>(length);
            FillValues(xPlus, plus);
            FillValues(xMinus, minus);
            for (int i = 0; i < length; i++) values[i] = (plus[i] - minus[i]) / (xPlus - xMinus);
        }
    }

    /// <summary>The step of the central differences.</summary>
    internal static class Differences
    {
        /// <summary>The cube root of the double epsilon, scaled by |x| when |x| &gt; 1.</summary>
        internal static double Step(double x)
        {
            return Math.Cbrt(Math.BitIncrement(1.0) - 1.0) * Math.Max(1.0, Math.Abs(x));
        }
    }
}
