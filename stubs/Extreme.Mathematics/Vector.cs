// Stands in for the outside numerics library that the project calls: a small working
// replacement written for this project, with only the members the project uses.
using System;
using Extreme.Mathematics.LinearAlgebra;

namespace Extreme.Mathematics
{
    /// <summary>A vector of double or Complex&lt;double&gt; elements.</summary>
    public abstract class Vector<T>
    {
        internal readonly T[] items;

        internal Vector(T[] items)
        {
            this.items = items;
        }

        /// <summary>The number of elements.</summary>
        public int Length { get { return items.Length; } }

        public T this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        /// <summary>Copies the elements into the start of destination, which must be at least as long.</summary>
        public void CopyTo(Vector<T> destination)
        {
            Array.Copy(items, destination.items, items.Length);
        }

        /// <summary>The element-wise complex conjugate (a copy for a real vector).</summary>
        public Vector<T> Conjugate() { return Map(Arithmetic<T>.Conjugate); }

        /// <summary>The real parts as a vector of U.</summary>
        public Vector<U> GetRealPart<U>() { return Map(x => Arithmetic<U>.FromDouble(Arithmetic<T>.Re(x))); }

        /// <summary>The imaginary parts as a vector of U.</summary>
        public Vector<U> GetImaginaryPart<U>() { return Map(x => Arithmetic<U>.FromDouble(Arithmetic<T>.Im(x))); }

        /// <summary>Invariant-culture text such as "[1, 2, 3]".</summary>
        public override string ToString()
        {
            return "[" + string.Join(", ", Array.ConvertAll(items, Arithmetic<T>.Format)) + "]";
        }

        internal Vector<U> Map<U>(Func<T, U> f)
        {
            return new DenseVector<U>(Array.ConvertAll(items, x => f(x)));
        }

        internal Vector<T> Zip(Vector<T> other, Func<T, T, T> f)
        {
            if (other.Length != Length)
                throw new ArgumentException("The vectors have different lengths: " + Length + " and " + other.Length + ".");
            T[] result = new T[Length];
            for (int i = 0; i < result.Length; i++) result[i] = f(items[i], other.items[i]);
            return new DenseVector<T>(result);
        }

        public static Vector<T> operator -(Vector<T> x) { return x.Map(Arithmetic<T>.Negate); }

        public static Vector<T> operator +(Vector<T> x, Vector<T> y) { return x.Zip(y, Arithmetic<T>.Add); }
        public static Vector<T> operator +(T a, Vector<T> y) { return y.Map(b => Arithmetic<T>.Add(a, b)); }
        public static Vector<T> operator +(Vector<T> x, T b) { return x.Map(a => Arithmetic<T>.Add(a, b)); }

        public static Vector<T> operator -(Vector<T> x, Vector<T> y) { return x.Zip(y, Arithmetic<T>.Subtract); }
        public static Vector<T> operator -(T a, Vector<T> y) { return y.Map(b => Arithmetic<T>.Subtract(a, b)); }
        public static Vector<T> operator -(Vector<T> x, T b) { return x.Map(a => Arithmetic<T>.Subtract(a, b)); }

        public static Vector<T> operator *(T a, Vector<T> y) { return y.Map(b => Arithmetic<T>.Multiply(a, b)); }
        public static Vector<T> operator *(Vector<T> x, T b) { return x.Map(a => Arithmetic<T>.Multiply(a, b)); }

        public static Vector<T> operator /(Vector<T> x, T b) { return x.Map(a => Arithmetic<T>.Divide(a, b)); }
    }

    /// <summary>Creates vectors and applies functions to them element by element.</summary>
    public static class Vector
    {
        /// <summary>A vector of the given length, all zeros.</summary>
        public static DenseVector<T> Create<T>(int length) { return new DenseVector<T>(new T[length]); }

        /// <summary>A vector whose element i is values(i).</summary>
        public static Vector<T> Create<T>(int length, Func<int, T> values)
        {
            T[] items = new T[length];
            for (int i = 0; i < length; i++) items[i] = values(i);
            return new DenseVector<T>(items);
        }

        /// <summary>A vector holding a copy of the given elements.</summary>
        public static Vector<T> Create<T>(params T[] values) { return new DenseVector<T>((T[])values.Clone()); }

        /// <summary>The sum of x[i]*y[i]; complex elements are not conjugated.</summary>
        public static T DotProduct<T>(Vector<T> x, Vector<T> y)
        {
            if (x.Length != y.Length)
                throw new ArgumentException("The vectors have different lengths: " + x.Length + " and " + y.Length + ".");
            T sum = default(T);
            for (int i = 0; i < x.Length; i++) sum = Arithmetic<T>.Add(sum, Arithmetic<T>.Multiply(x[i], y[i]));
            return sum;
        }

        public static Vector<T> Sin<T>(Vector<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Sin, Complex<double>.Sin)); }
        public static Vector<T> Cos<T>(Vector<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Cos, Complex<double>.Cos)); }
        public static Vector<T> Tan<T>(Vector<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Tan, Complex<double>.Tan)); }
        public static Vector<T> Sinh<T>(Vector<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Sinh, Complex<double>.Sinh)); }
        public static Vector<T> Cosh<T>(Vector<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Cosh, Complex<double>.Cosh)); }
        public static Vector<T> Tanh<T>(Vector<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Tanh, Complex<double>.Tanh)); }
        public static Vector<T> Asin<T>(Vector<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Asin, Complex<double>.Asin)); }
        public static Vector<T> Acos<T>(Vector<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Acos, Complex<double>.Acos)); }
        public static Vector<T> Atan<T>(Vector<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Atan, Complex<double>.Atan)); }
        public static Vector<T> Exp<T>(Vector<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Exp, Complex<double>.Exp)); }
        /// <summary>Natural logarithm of each element (principal value for complex elements).</summary>
        public static Vector<T> Log<T>(Vector<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Log, Complex<double>.Log)); }
        public static Vector<T> Sqrt<T>(Vector<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Sqrt, Complex<double>.Sqrt)); }
        /// <summary>Absolute value of each element; a complex vector stays complex, holding the moduli.</summary>
        public static Vector<T> Abs<T>(Vector<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Abs, z => Complex<double>.Abs(z))); }

        public static Vector<double> Log10(Vector<double> x) { return x.Map(Math.Log10); }
        public static Vector<double> Floor(Vector<double> x) { return x.Map(Math.Floor); }
        public static Vector<double> Round(Vector<double> x, MidpointRounding mode) { return x.Map(a => Math.Round(a, mode)); }

        public static Vector<T> ElementwiseDivide<T>(Vector<T> x, Vector<T> y) { return x.Zip(y, Arithmetic<T>.Divide); }
        public static Vector<T> ElementwisePow<T>(Vector<T> x, Vector<T> y) { return x.Zip(y, Arithmetic<T>.Pow); }
        public static Vector<T> ElementwisePow<T>(Vector<T> x, T y) { return x.Map(a => Arithmetic<T>.Pow(a, y)); }
    }
}
