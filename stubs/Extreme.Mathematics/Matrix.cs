// Stands in for the outside numerics library that the project calls: a small working
// replacement written for this project, with only the members the project uses.
using System;
using System.Text;

namespace Extreme.Mathematics
{
    /// <summary>A matrix of double or Complex&lt;double&gt; elements.</summary>
    public class Matrix<T>
    {
        internal readonly T[,] items;

        internal Matrix(T[,] items)
        {
            this.items = items;
        }

        public int RowCount { get { return items.GetLength(0); } }

        public int ColumnCount { get { return items.GetLength(1); } }

        public T this[int row, int column] { get { return items[row, column]; } }

        /// <summary>The rows, each a copy as a vector; Rows[i] is row i.</summary>
        public Vector<T>[] Rows
        {
            get
            {
                Vector<T>[] rows = new Vector<T>[RowCount];
                for (int i = 0; i < rows.Length; i++) rows[i] = Vector.Create<T>(ColumnCount, j => items[i, j]);
                return rows;
            }
        }

        /// <summary>The columns, each a copy as a vector; Columns[j] is column j.</summary>
        public Vector<T>[] Columns
        {
            get
            {
                Vector<T>[] columns = new Vector<T>[ColumnCount];
                for (int j = 0; j < columns.Length; j++) columns[j] = Vector.Create<T>(RowCount, i => items[i, j]);
                return columns;
            }
        }

        /// <summary>The element-wise complex conjugate (a copy for a real matrix).</summary>
        public Matrix<T> Conjugate() { return Map(Arithmetic<T>.Conjugate); }

        /// <summary>The real parts as a matrix of U.</summary>
        public Matrix<U> GetRealPart<U>() { return Map(x => Arithmetic<U>.FromDouble(Arithmetic<T>.Re(x))); }

        /// <summary>The imaginary parts as a matrix of U.</summary>
        public Matrix<U> GetImaginaryPart<U>() { return Map(x => Arithmetic<U>.FromDouble(Arithmetic<T>.Im(x))); }

        /// <summary>Invariant-culture text, row by row, such as "[[1, 2], [3, 4]]".</summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder("[");
            Vector<T>[] rows = Rows;
            for (int i = 0; i < rows.Length; i++) text.Append(i == 0 ? "" : ", ").Append(rows[i].ToString());
            return text.Append("]").ToString();
        }

        internal Matrix<U> Map<U>(Func<T, U> f)
        {
            U[,] result = new U[RowCount, ColumnCount];
            for (int i = 0; i < RowCount; i++)
                for (int j = 0; j < ColumnCount; j++) result[i, j] = f(items[i, j]);
            return new Matrix<U>(result);
        }

        internal Matrix<T> Zip(Matrix<T> other, Func<T, T, T> f)
        {
            if (other.RowCount != RowCount || other.ColumnCount != ColumnCount)
                throw new ArgumentException("The matrices have different sizes.");
            T[,] result = new T[RowCount, ColumnCount];
            for (int i = 0; i < RowCount; i++)
                for (int j = 0; j < ColumnCount; j++) result[i, j] = f(items[i, j], other.items[i, j]);
            return new Matrix<T>(result);
        }

        public static Matrix<T> operator -(Matrix<T> x) { return x.Map(Arithmetic<T>.Negate); }

        public static Matrix<T> operator +(Matrix<T> x, Matrix<T> y) { return x.Zip(y, Arithmetic<T>.Add); }
        public static Matrix<T> operator +(T a, Matrix<T> y) { return y.Map(b => Arithmetic<T>.Add(a, b)); }
        public static Matrix<T> operator +(Matrix<T> x, T b) { return x.Map(a => Arithmetic<T>.Add(a, b)); }

        public static Matrix<T> operator -(Matrix<T> x, Matrix<T> y) { return x.Zip(y, Arithmetic<T>.Subtract); }
        public static Matrix<T> operator -(T a, Matrix<T> y) { return y.Map(b => Arithmetic<T>.Subtract(a, b)); }
        public static Matrix<T> operator -(Matrix<T> x, T b) { return x.Map(a => Arithmetic<T>.Subtract(a, b)); }

        /// <summary>The matrix product: x.ColumnCount must equal y.RowCount.</summary>
        public static Matrix<T> operator *(Matrix<T> x, Matrix<T> y)
        {
            if (x.ColumnCount != y.RowCount)
                throw new ArgumentException("The column count of the left matrix differs from the row count of the right one.");
            T[,] result = new T[x.RowCount, y.ColumnCount];
            for (int i = 0; i < x.RowCount; i++)
                for (int j = 0; j < y.ColumnCount; j++)
                {
                    T sum = default(T);
                    for (int k = 0; k < x.ColumnCount; k++)
                        sum = Arithmetic<T>.Add(sum, Arithmetic<T>.Multiply(x.items[i, k], y.items[k, j]));
                    result[i, j] = sum;
                }
            return new Matrix<T>(result);
        }

        public static Matrix<T> operator *(T a, Matrix<T> y) { return y.Map(b => Arithmetic<T>.Multiply(a, b)); }
        public static Matrix<T> operator *(Matrix<T> x, T b) { return x.Map(a => Arithmetic<T>.Multiply(a, b)); }

        public static Matrix<T> operator /(Matrix<T> x, T b) { return x.Map(a => Arithmetic<T>.Divide(a, b)); }
    }

    /// <summary>Creates matrices and applies functions to them element by element.</summary>
    public static class Matrix
    {
        /// <summary>A matrix holding a copy of values; values[i, j] is row i, column j.</summary>
        public static Matrix<T> Create<T>(T[,] values) { return new Matrix<T>((T[,])values.Clone()); }

        public static Matrix<T> Sin<T>(Matrix<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Sin, Complex<double>.Sin)); }
        public static Matrix<T> Cos<T>(Matrix<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Cos, Complex<double>.Cos)); }
        public static Matrix<T> Tan<T>(Matrix<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Tan, Complex<double>.Tan)); }
        public static Matrix<T> Sinh<T>(Matrix<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Sinh, Complex<double>.Sinh)); }
        public static Matrix<T> Cosh<T>(Matrix<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Cosh, Complex<double>.Cosh)); }
        public static Matrix<T> Tanh<T>(Matrix<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Tanh, Complex<double>.Tanh)); }
        public static Matrix<T> Asin<T>(Matrix<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Asin, Complex<double>.Asin)); }
        public static Matrix<T> Acos<T>(Matrix<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Acos, Complex<double>.Acos)); }
        public static Matrix<T> Atan<T>(Matrix<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Atan, Complex<double>.Atan)); }
        public static Matrix<T> Exp<T>(Matrix<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Exp, Complex<double>.Exp)); }
        /// <summary>Natural logarithm of each element (principal value for complex elements).</summary>
        public static Matrix<T> Log<T>(Matrix<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Log, Complex<double>.Log)); }
        public static Matrix<T> Sqrt<T>(Matrix<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Sqrt, Complex<double>.Sqrt)); }
        /// <summary>Absolute value of each element; a complex matrix stays complex, holding the moduli.</summary>
        public static Matrix<T> Abs<T>(Matrix<T> x) { return x.Map(Arithmetic<T>.Pick(Math.Abs, z => Complex<double>.Abs(z))); }

        public static Matrix<double> Log10(Matrix<double> x) { return x.Map(Math.Log10); }
        public static Matrix<double> Floor(Matrix<double> x) { return x.Map(Math.Floor); }

        public static Matrix<T> ElementwiseDivide<T>(Matrix<T> x, Matrix<T> y) { return x.Zip(y, Arithmetic<T>.Divide); }
        public static Matrix<T> ElementwisePow<T>(Matrix<T> x, Matrix<T> y) { return x.Zip(y, Arithmetic<T>.Pow); }
        public static Matrix<T> ElementwisePow<T>(Matrix<T> x, T y) { return x.Map(a => Arithmetic<T>.Pow(a, y)); }
    }
}
