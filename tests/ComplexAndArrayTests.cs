/*
 * Evaluates formula text through the evaluation translator and checks complex, vector and matrix
 * results, including literal forms, functions, indexing and the errors raised for bad operands or
 * indexes. Eval builds and calculates in one step, WithArrays registers five named array
 * variables, and Items unwraps a real-vector result. Expected texts such as "Real[2,2]=[[7, 10],
 * [15, 22]]" pair a kind and size with the element text.
 */
using System;
using Analytics;
using Extreme.Mathematics;
using ExtremeAnalytics;
using Xunit;
using EvaluationTranslator = ExtremeAnalytics.Evaluation.Translator;

namespace Tests
{
	/// <summary>
	/// Complex numbers, vectors and matrices through the evaluation translator.
	/// </summary>
	public class ComplexAndArrayTests
	{
		/// <summary>
		/// A formula is built anew on each call, so variables added to t between calls are seen.
		/// </summary>
		private static object Eval(EvaluationTranslator t, string text)
		{
			return t.BuildFormula(text).Calculate();
		}

		private static void AssertComplex(double re, double im, object value)
		{
			// The cast also checks that the result really is Complex<double>, and fails otherwise.
			Complex<double> z = (Complex<double>)value;
			Assert.Equal(re, z.Re, 12);
			Assert.Equal(im, z.Im, 12);
		}

		private static EvaluationTranslator WithArrays()
		{
			EvaluationTranslator t = new EvaluationTranslator();
			t.Add(new RealVectorVariable("v", Vector.Create(1.0, 2, 3)));
			t.Add(new RealVectorVariable("w", Vector.Create(4.0, 5, 6)));
			t.Add(new RealMatrixVariable("m", Matrix.Create(new double[,] { { 1, 2 }, { 3, 4 } })));
			t.Add(new ComplexVectorVariable("cv", Vector.Create(new Complex<double>(1, 1), new Complex<double>(2, -1))));
			t.Add(new ComplexMatrixVariable("cm", Matrix.Create(new Complex<double>[,] { { new Complex<double>(1, 1), 2 }, { 3, new Complex<double>(0, -1) } })));
			return t;
		}

		/// <summary>
		/// The cast only works for real-vector results, so matrix and complex results are compared
		/// through ToString.
		/// </summary>
		private static double[] Items(object value)
		{
			Vector<double> v = ((BaseArray<Vector<double>>)value).Data;
			double[] res = new double[v.Length];
			for (int i = 0; i < res.Length; i++) res[i] = v[i];
			return res;
		}

		[Fact]
		public void ComplexLiteralsOperatorsAndFunctions()
		{
			EvaluationTranslator t = new EvaluationTranslator();
			// (3+4i)(1-2i) = 3-6i+4i+8 = 11-2i; abs and Re give plain doubles, while the ~ prefix
			// and conj both conjugate.
			AssertComplex(11, -2, Eval(t, "(3+4i)*(1-2i)"));
			Assert.Equal(5.0, Eval(t, "abs(3+4i)"));
			Assert.Equal(2.0, Eval(t, "Re(2-5i)"));
			AssertComplex(1, -1, Eval(t, "~(1+i)"));
			AssertComplex(1, -1, Eval(t, "conj(1+i)"));
			AssertComplex(-1, 0, Eval(t, "i^2"));
			// These are principal values: ln(-1) = iπ, 2^i = e^(i·ln 2), and log[2](8i) = (ln 8 +
			// iπ/2)/ln 2 = 3 + iπ/(2·ln 2).
			AssertComplex(0, Math.PI, Eval(t, "ln(-1+0i)"));
			AssertComplex(Math.Cos(Math.Log(2)), Math.Sin(Math.Log(2)), Eval(t, "2^i"));
			AssertComplex(3, Math.PI / 2 / Math.Log(2), Eval(t, "log[2](8i)"));
			t.Add(new ComplexVariable("z", new Complex<double>(1, 2)));
			// For z = 1+2i, z·z = -3+4i, and adding 1 gives -2+4i.
			AssertComplex(-2, 4, Eval(t, "z*z+1"));
		}

		[Fact]
		public void VectorAndMatrixOperatorsFunctionsAndIndexing()
		{
			EvaluationTranslator t = WithArrays();
			Assert.Equal(new double[] { 5, 7, 9 }, Items(Eval(t, "v+w")));
			Assert.Equal(new double[] { -3, -3, -3 }, Items(Eval(t, "v-w")));
			Assert.Equal(new double[] { 2, 4, 6 }, Items(Eval(t, "2*v")));
			Assert.Equal(new double[] { 0.5, 1, 1.5 }, Items(Eval(t, "v/2")));
			Assert.Equal(new double[] { 1, 4, 9 }, Items(Eval(t, "v^2")));
			Assert.Equal(new double[] { -1, -2, -3 }, Items(Eval(t, "-v")));
			// The dot product is 4+10+18 = 32, and m*m is the matrix product.
			Assert.Equal(32.0, Eval(t, "v.w"));
			Assert.Equal(Math.Sin(3), Items(Eval(t, "sin(v)"))[2], 15);
			Assert.Equal(2.0, Eval(t, "v[1]"));
			Assert.Equal("Real[2,2]=[[7, 10], [15, 22]]", Eval(t, "m*m").ToString());
			Assert.Equal(3.0, Eval(t, "m[1,0]"));
			// The expected values show that an index of -1 selects a whole row or column: m[1,-1]
			// is row 1 and m[-1,0] is column 0.
			Assert.Equal(new double[] { 3, 4 }, Items(Eval(t, "m[1,-1]")));
			Assert.Equal(new double[] { 1, 3 }, Items(Eval(t, "m[-1,0]")));
			Assert.Equal(new double[] { 1, -1 }, Items(Eval(t, "Im(cv)")));
			Assert.Equal("Complex[2]=[1-1i, 2+1i]", Eval(t, "Conj(cv)").ToString());
			Assert.Equal("Real[2,2]=[[1, 2], [3, 0]]", Eval(t, "Re(cm)").ToString());
		}

		[Fact]
		public void ComplexLiteralFormsAndMixedOperands()
		{
			EvaluationTranslator t = new EvaluationTranslator();
			AssertComplex(0, -2, Eval(t, "-2i"));
			AssertComplex(0, 1, Eval(t, "i"));
			// The "+5" belongs to the exponent, so only "2i" forms the imaginary part.
			AssertComplex(1e5, 2, Eval(t, "1e+5+2i"));
			AssertComplex(6, 2, Eval(t, "2*(3+i)"));
			AssertComplex(-2, -1, Eval(t, "-(2+i)"));
			AssertComplex(0, 2, Eval(t, "√(-4+0i)"));
			Assert.Equal(5.0, Eval(t, "|3+4i|"));
			// The ~= comparison holds despite the 1e-15 difference.
			Assert.Equal(true, Eval(t, "(1+i)~=(1+i+1e-15)"));
			// ln i = iπ/2, so ln 8 / (iπ/2) = -2i·ln 8/π.
			AssertComplex(0, -2 * Math.Log(8) / Math.PI, Eval(t, "log[i](8)"));
		}

		[Fact]
		public void ArrayRulesRejectMismatchedOperandsAndIndexes()
		{
			EvaluationTranslator t = WithArrays();
			Assert.Equal("Real[2,2]=[[0, 0], [0, 0]]", Eval(t, "m-m").ToString());
			Assert.Equal(new double[] { 1, 2 }, Items(Eval(t, "m[0]")));
			// A non-integer index fails only when the formula is calculated, while a wrong index
			// count or a non-number index fails already in BuildFormula.
			Assert.Throws<IntegerValueException>(() => Eval(t, "v[0.5]"));
			Assert.Throws<IndexCountException>(() => t.BuildFormula("v[0,1]"));
			Assert.Throws<IndexTypeException>(() => t.BuildFormula("v[1>0]"));
			// A vector variable refuses a matrix value.
			Assert.Throws<VariableValueTypeException>(() => t.Variables["v"].Value = new RealMatrix(Matrix.Create(new double[,] { { 1 } })));
		}
	}
}
