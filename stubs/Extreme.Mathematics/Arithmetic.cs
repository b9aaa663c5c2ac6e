// Stands in for the outside numerics library that the project calls: a small working
// replacement written for this project, with only the members the project uses.
using System;
using System.Globalization;

namespace Extreme.Mathematics
{
    /// <summary>
    /// Element arithmetic for the two element types the vectors and matrices hold:
    /// double and Complex&lt;double&gt;.
    /// </summary>
    internal static class Arithmetic<T>
    {
        internal static readonly Func<T, T, T> Add, Subtract, Multiply, Divide, Pow;
        internal static readonly Func<T, T> Negate, Conjugate;
        internal static readonly Func<T, double> Re, Im;
        internal static readonly Func<double, T> FromDouble;

        static Arithmetic()
        {
            if (typeof(T) == typeof(double))
            {
                Add = Binary<double>((a, b) => a + b);
                Subtract = Binary<double>((a, b) => a - b);
                Multiply = Binary<double>((a, b) => a * b);
                Divide = Binary<double>((a, b) => a / b);
                Pow = Binary<double>(Math.Pow);
                Negate = Unary<double>(a => -a);
                FromDouble = (Func<double, T>)(object)new Func<double, double>(d => d);
            }
            else if (typeof(T) == typeof(Complex<double>))
            {
                Add = Binary<Complex<double>>((a, b) => a + b);
                Subtract = Binary<Complex<double>>((a, b) => a - b);
                Multiply = Binary<Complex<double>>((a, b) => a * b);
                Divide = Binary<Complex<double>>((a, b) => a / b);
                Pow = Binary<Complex<double>>(Complex<double>.Pow);
                Negate = Unary<Complex<double>>(a => -a);
                Conjugate = Unary<Complex<double>>(Complex<double>.Conjugate);
                Re = (Func<T, double>)(object)new Func<Complex<double>, double>(a => a.Re);
                Im = (Func<T, double>)(object)new Func<Complex<double>, double>(a => a.Im);
            }
            else
            {
                throw new NotSupportedException("Element type " + typeof(T) + " is not supported.");
            }
        }

        private static Func<T, T, T> Binary<U>(Func<U, U, U> f) { return (Func<T, T, T>)(object)f; }

        private static Func<T, T> Unary<U>(Func<U, U> f) { return (Func<T, T>)(object)f; }

        /// <summary>Picks the real or the complex form of an element function.</summary>
        internal static Func<T, T> Pick(Func<double, double> real, Func<Complex<double>, Complex<double>> complex)
        {
            if (typeof(T) == typeof(double)) return Unary<double>(real);
            if (typeof(T) == typeof(Complex<double>)) return Unary<Complex<double>>(complex);
            throw new NotSupportedException("Element type " + typeof(T) + " is not supported.");
        }

        /// <summary>Invariant-culture text of one element.</summary>
        internal static string Format(T x)
        {
            IFormattable f = x as IFormattable;
            return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : x.ToString();
        }
    }
}
