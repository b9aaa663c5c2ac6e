/*
 * Builds analytic bases, functions, ODE right-hand sides, fitting bases and curves from formula
 * text, then checks their values, derivatives and gradients against numbers worked out by hand.
 * Several tests change a named constant or parameter after construction and check that later
 * results use the new value. AssertItems compares whole vectors, and Constants wraps one named
 * real value into the variable array the constructors take. Where the test name says derivatives
 * fall back to numbers, results are compared to 6 places instead of 12.
 */
using System;
using Analytics.Variables;
using Extreme.Mathematics;
using Extreme.Mathematics.LinearAlgebra;
using ExtremeAnalytics;
using ExtremeAnalytics.Calculus;
using ExtremeAnalytics.ODE;
using ExtremeAnalytics.Optimization;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Analytic bases, functions, ODE right-hand sides, fitting bases and curves.
	/// </summary>
	public class CalculusAndFittingTests
	{
		/// <summary>
		/// The length is checked first, so a vector of the wrong size fails on its count and not on
		/// an index; precision is the number of decimal places xUnit compares.
		/// </summary>
		private static void AssertItems(double[] expected, Vector<double> actual, int precision = 12)
		{
			Assert.Equal(expected.Length, actual.Length);
			for (int i = 0; i < expected.Length; i++) Assert.Equal(expected[i], actual[i], precision);
		}

		private static Variable[] Constants(string name, double value)
		{
			return new Variable[] { new RealVariable(name, value) };
		}

		[Fact]
		public void AnalyticBasesBuildTheirFunctionsAndValues()
		{
			// Four increasing terms give 1, x, x^2, x^3; at x=2 with every coefficient 1, F is
			// 1+2+4+8 = 15, and p[3, x] is term 3 alone, 2^3 = 8.
			Polynomial p = new Polynomial("x", "c", 4, Indexing.Increasing);
			Assert.Equal(new[] { "1", "x", "x^2", "x^3" }, new[] { p.BasisFunction(0), p.BasisFunction(1), p.BasisFunction(2), p.BasisFunction(3) });
			Assert.Equal(15, p.F(Vector.Create(2.0), Vector.Create(1.0, 1, 1, 1)), 12);
			Assert.Equal(8, p[3, Vector.Create(2.0)], 12);
			Assert.Contains("x^3", p.Print());

			// With L=2 the expected values equal sin(2kπx/L) for k=1,2, after a leading 1; setting
			// L to 4 halves each argument, which shows Basics reads the parameter at call time.
			Fourier f = new Fourier("x", "c", 3, 2.0, Evenness.Odd);
			AssertItems(new[] { 1, Math.Sin(Math.PI * 0.25), Math.Sin(2 * Math.PI * 0.25) }, f.Basics(Vector.Create(0.25)));
			f.Parameter("L").Value = 4.0;
			AssertItems(new[] { 1, Math.Sin(Math.PI * 0.125), Math.Sin(Math.PI * 0.25) }, f.Basics(Vector.Create(0.25)));

			// With a=2, b=0.5 and x=2 the expected 2e equals a·e^(b·x).
			NonlinearExponent e = new NonlinearExponent("x", "a", "b");
			Assert.Equal(2 * Math.E, e.F(Vector.Create(2.0), Vector.Create(2.0, 0.5)), 12);
		}

		[Fact]
		public void UnivariableFunctionAndItsDerivativeFollowConstants()
		{
			// With a=2, f(1) = 2+sin 1 and f'(1) = 2a·1+cos 1 = 4+cos 1; after a becomes 3 the
			// derivative is 6+cos 1.
			AnalyticalUnivariableFunction f = new AnalyticalUnivariableFunction("x", "a*x^2+sin(x)", Constants("a", 2));
			Assert.Equal(2 + Math.Sin(1), f.F(1), 12);
			Assert.Equal(4 + Math.Cos(1), f.Differentiate(1), 12);
			f.Constant("a").Value = 3.0;
			Assert.Equal(6 + Math.Cos(1), f.Differentiate(1), 12);
		}

		[Fact]
		public void MultivariableFunctionalAndItsGradient()
		{
			// At (1, 2) with c=1 the value is 2+2 = 4, and the gradient (2xy, x^2+c) is (4, 2);
			// c=5 changes only the second entry, to 6.
			AnalyticalMultivariableFunctional f = new AnalyticalMultivariableFunctional(new[] { "x", "y" }, "x^2*y+c*y", Constants("c", 1));
			Assert.Equal(4, f.Evaluate(Vector.Create(1.0, 2)), 12);
			AssertItems(new double[] { 4, 2 }, f.Gradient(Vector.Create(1.0, 2)));
			f.Constant("c").Value = 5.0;
			AssertItems(new double[] { 4, 6 }, f.Gradient(Vector.Create(1.0, 2)));
		}

		[Fact]
		public void OdeRightHandSidesWithAndWithoutATarget()
		{
			// With a null target a new vector is returned, -0.5·2 = -1; with a target, that same
			// instance is filled and returned, here -2·2 = -4.
			AnalyticalODE ode = new AnalyticalODE("t", "y", "-k*y", Constants("k", 0.5));
			AssertItems(new double[] { -1 }, ode.F(0, Vector.Create(2.0), null));
			ode.Constant("k").Value = 2.0;
			Vector<double> df = Vector.Create<double>(1);
			Assert.Same(df, ode.F(0, Vector.Create(2.0), df));
			AssertItems(new double[] { -4 }, df);

			// x' = v and v' = -w^2·x with w=2 at (1, 0) give (0, -4).
			AnalyticalODESystem system = new AnalyticalODESystem("t", new[] { "x", "v" }, new[] { "v", "-w^2*x" }, Constants("w", 2));
			AssertItems(new double[] { 0, -4 }, system.F(0, Vector.Create(1.0, 0), null));
		}

		[Fact]
		public void FittingBasesFillValuesAndDerivativesAtTheirOwnX()
		{
			// At x=3 the derivatives of 1, x, x^2 are 0, 1, 6 and the values are 1, 3, 9; the same
			// vector is reused, and each call overwrites all three elements.
			PolynomBasis b = new PolynomBasis("x", "c", 3, Indexing.Increasing);
			DenseVector<double> values = Vector.Create<double>(3);
			b.FillDerivatives(3, values);
			AssertItems(new double[] { 0, 1, 6 }, values);
			b.FillValues(3, values);
			AssertItems(new double[] { 1, 3, 9 }, values);

			// The constant term has derivative 0; the second expected entry, -π·sin(π/4), is the
			// derivative of cos(πx) at 0.25.
			FourierBasis f = new FourierBasis("x", "c", 2, 2.0, Evenness.Even);
			f.FillDerivatives(0.25, values = Vector.Create<double>(2));
			AssertItems(new double[] { 0, -Math.PI * Math.Sin(Math.PI / 4) }, values);
		}

		[Fact]
		public void CurveValuesSlopesAndPartialDerivatives()
		{
			// For a·e^(b·x) with a=2, b=0.5 and x=2: the value is 2e, the slope a·b·e^(bx) = e,
			// ∂/∂a = e^(bx) = e and ∂/∂b = a·x·e^(bx) = 4e.
			GeneralAnalyticalCurve c = new GeneralAnalyticalCurve("x", new[] { "a", "b" }, "a*e^(b*x)", null);
			c.Parameters[0] = 2;
			c.Parameters[1] = 0.5;
			Assert.Equal(2 * Math.E, c.ValueAt(2), 12);
			Assert.Equal(Math.E, c.SlopeAt(2), 12);
			DenseVector<double> partials = Vector.Create<double>(2);
			c.FillPartialDerivatives(2, partials);
			AssertItems(new[] { Math.E, 4 * Math.E }, partials);
		}

		[Fact]
		public void BasesWithoutSymbolicDerivativesFallBackToNumbers()
		{
			// At x=-1.5 abs(x) has slope -1 and x^2 has slope 2x = -3.
			GeneralAnalyticalBasis b = new GeneralAnalyticalBasis("x", "c", new[] { "1", "abs(x)", "x^2" }, null);
			DenseVector<double> values = Vector.Create<double>(3);
			b.FillDerivatives(-1.5, values);
			AssertItems(new double[] { 0, -1, -3 }, values, 6);

			// With b·x positive this curve matches the previous test's numbers, while the null
			// PartialDerivatives confirms no symbolic partials were built.
			GeneralAnalyticalCurve c = new GeneralAnalyticalCurve("x", new[] { "a", "b" }, "a*e^(abs(b*x))", null);
			c.Parameters[0] = 2;
			c.Parameters[1] = 0.5;
			Assert.Null(c.PartialDerivatives);
			DenseVector<double> partials = Vector.Create<double>(2);
			c.FillPartialDerivatives(2, partials);
			AssertItems(new[] { Math.E, 4 * Math.E }, partials, 6);
			Assert.Equal(Math.E, c.SlopeAt(2), 6);
		}

		/// <summary>
		/// The expected values equal x^0, x^-1, x^-2 at x=2 for Decreasing and x^0, x^1, x^-1 for
		/// Mixed.
		/// </summary>
		[Theory]
		[InlineData(Indexing.Decreasing, new double[] { 1, 0.5, 0.25 })]
		[InlineData(Indexing.Mixed, new double[] { 1, 2, 0.5 })]
		public void PolynomialPowerOrders(Indexing indexing, double[] expected)
		{
			AssertItems(expected, new Polynomial("x", "c", 3, indexing).Basics(Vector.Create(2.0)));
		}

		[Fact]
		public void UserBasesTakeParametersAndIndexedVectorVariables()
		{
			// With k=2 the second function at x=1 is sin 2, and after k becomes 3 it is sin 3.
			LinearScalarBasis l = new LinearScalarBasis(new[] { "x" }, "c", Constants("k", 2), new[] { "1", "sin(k*x)" });
			AssertItems(new[] { 1, Math.Sin(2) }, l.Basics(Vector.Create(1.0)));
			l.Parameter("k").Value = 3.0;
			AssertItems(new[] { 1, Math.Sin(3) }, l.Basics(Vector.Create(1.0)));

			// With x=2, y=5, a=1, b=2, k=1: 1·4+2·5+1 = 15.
			NonlinearScalarBasis s = new NonlinearScalarBasis(new[] { "x", "y" }, new[] { "a", "b" }, Constants("k", 1), "a*x^2+b*y+k");
			Assert.Equal(15, s.F(Vector.Create(2.0, 5), Vector.Create(1.0, 2)), 12);

			// The vector variable v of length 3 is indexed from 0: with a=10, b=100, 10·1+100·2·3
			// = 610.
			NonlinearVectorBasis v = new NonlinearVectorBasis("v", 3, new[] { "a", "b" }, null, "a*v[0]+b*v[1]*v[2]");
			Assert.Equal(610, v.F(Vector.Create(1.0, 2, 3), Vector.Create(10.0, 100)), 12);
		}
	}
}
