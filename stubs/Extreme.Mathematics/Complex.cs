// Stands in for the outside numerics library that the project calls: a small working
// replacement written for this project, with only the members the project uses.
// The complex maths is handed on to System.Numerics.Complex.
using System;
using System.Globalization;
using System.Numerics;
using SystemComplex = System.Numerics.Complex;

namespace Extreme.Mathematics
{
    /// <summary>A complex number with real and imaginary parts of type T (double in practice).</summary>
    public readonly struct Complex<T> where T : struct, INumberBase<T>
    {
        private readonly T re;
        private readonly T im;

        public Complex(T re, T im)
        {
            this.re = re;
            this.im = im;
        }

        /// <summary>The real part.</summary>
        public T Re { get { return re; } }

        /// <summary>The imaginary part.</summary>
        public T Im { get { return im; } }

        private SystemComplex ToSystem()
        {
            return new SystemComplex(double.CreateChecked(re), double.CreateChecked(im));
        }

        private static Complex<T> From(SystemComplex z)
        {
            return new Complex<T>(T.CreateChecked(z.Real), T.CreateChecked(z.Imaginary));
        }

        private static double D(T x)
        {
            return double.CreateChecked(x);
        }

        /// <summary>The modulus: Abs(3+4i) = 5.</summary>
        public static T Abs(Complex<T> z) { return T.CreateChecked(SystemComplex.Abs(z.ToSystem())); }

        /// <summary>The argument (phase) in radians, in (-π, π].</summary>
        public static T Arg(Complex<T> z) { return T.CreateChecked(z.ToSystem().Phase); }

        public static Complex<T> Conjugate(Complex<T> z) { return new Complex<T>(z.re, -z.im); }
        public static Complex<T> Sqrt(Complex<T> z) { return From(SystemComplex.Sqrt(z.ToSystem())); }
        public static Complex<T> Exp(Complex<T> z) { return From(SystemComplex.Exp(z.ToSystem())); }
        /// <summary>The principal natural logarithm: Log(-1) = πi.</summary>
        public static Complex<T> Log(Complex<T> z) { return From(SystemComplex.Log(z.ToSystem())); }
        public static Complex<T> Sin(Complex<T> z) { return From(SystemComplex.Sin(z.ToSystem())); }
        public static Complex<T> Cos(Complex<T> z) { return From(SystemComplex.Cos(z.ToSystem())); }
        public static Complex<T> Tan(Complex<T> z) { return From(SystemComplex.Tan(z.ToSystem())); }
        public static Complex<T> Sinh(Complex<T> z) { return From(SystemComplex.Sinh(z.ToSystem())); }
        public static Complex<T> Cosh(Complex<T> z) { return From(SystemComplex.Cosh(z.ToSystem())); }
        public static Complex<T> Tanh(Complex<T> z) { return From(SystemComplex.Tanh(z.ToSystem())); }
        public static Complex<T> Asin(Complex<T> z) { return From(SystemComplex.Asin(z.ToSystem())); }
        public static Complex<T> Acos(Complex<T> z) { return From(SystemComplex.Acos(z.ToSystem())); }
        public static Complex<T> Atan(Complex<T> z) { return From(SystemComplex.Atan(z.ToSystem())); }

        /// <summary>The principal value of z raised to the power w.</summary>
        public static Complex<T> Pow(Complex<T> z, Complex<T> w) { return From(SystemComplex.Pow(z.ToSystem(), w.ToSystem())); }

        /// <summary>The principal value of z raised to the real power w.</summary>
        public static Complex<T> Pow(Complex<T> z, T w) { return From(SystemComplex.Pow(z.ToSystem(), D(w))); }

        /// <summary>A real number is the complex number with zero imaginary part.</summary>
        public static implicit operator Complex<T>(T value) { return new Complex<T>(value, T.Zero); }

        public static Complex<T> operator -(Complex<T> z) { return new Complex<T>(-z.re, -z.im); }

        public static Complex<T> operator +(Complex<T> a, Complex<T> b) { return From(a.ToSystem() + b.ToSystem()); }
        public static Complex<T> operator +(Complex<T> a, T b) { return From(a.ToSystem() + D(b)); }
        public static Complex<T> operator +(T a, Complex<T> b) { return From(D(a) + b.ToSystem()); }

        public static Complex<T> operator -(Complex<T> a, Complex<T> b) { return From(a.ToSystem() - b.ToSystem()); }
        public static Complex<T> operator -(Complex<T> a, T b) { return From(a.ToSystem() - D(b)); }
        public static Complex<T> operator -(T a, Complex<T> b) { return From(D(a) - b.ToSystem()); }

        public static Complex<T> operator *(Complex<T> a, Complex<T> b) { return From(a.ToSystem() * b.ToSystem()); }
        public static Complex<T> operator *(Complex<T> a, T b) { return From(a.ToSystem() * D(b)); }
        public static Complex<T> operator *(T a, Complex<T> b) { return From(D(a) * b.ToSystem()); }

        public static Complex<T> operator /(Complex<T> a, Complex<T> b) { return From(a.ToSystem() / b.ToSystem()); }
        public static Complex<T> operator /(Complex<T> a, T b) { return From(a.ToSystem() / D(b)); }
        public static Complex<T> operator /(T a, Complex<T> b) { return From(D(a) / b.ToSystem()); }

        /// <summary>Invariant-culture text such as "3+4i" or "3-4i".</summary>
        public override string ToString()
        {
            // Negative zero is shown as zero, so -(3+0i) reads "-3+0i", not "-3-0i".
            double r = D(re), i = D(im);
            if (r == 0) r = 0.0;
            if (i == 0) i = 0.0;
            string sign = i < 0 ? "-" : "+";
            return r.ToString(CultureInfo.InvariantCulture) + sign
                + Math.Abs(i).ToString(CultureInfo.InvariantCulture) + "i";
        }
    }
}
