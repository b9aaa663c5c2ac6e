// One call of each job the library offers, with its result.
using System;
using System.Globalization;
using Analytics.Syntactic;
using Analytics.Variables;
using Extreme.Mathematics;
using Extreme.Mathematics.LinearAlgebra;
using ExtremeAnalytics;
using ExtremeAnalytics.Calculus;
using ExtremeAnalytics.ODE;
using ExtremeAnalytics.Optimization;
using Translator = ExtremeAnalytics.Evaluation.Translator;

public static class Program
{
	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Variable[] k = { new RealVariable("k", 0.5) };

		// Parse, simplify, rebuild
		BaseExpression e = BaseExpression.Build("2*3+x*1+0");
		e.Simplify();
		Console.WriteLine("2*3+x*1+0 simplifies to " + e.Reconstruct());

		// Symbolic derivative
		Translator t = new Translator();
		Console.WriteLine("d/dx sin(x^2) = " + t.Derivative("sin(x^2)", "x"));

		// Compile and evaluate a real formula
		t.Add("x", 3);
		Console.WriteLine("x^2+2*x+1 at x = 3 is " + t.BuildFormula("x^2+2*x+1").Calculate());

		// Complex numbers
		Console.WriteLine("(3+4i)*(1-2i) = " + t.BuildFormula("(3+4i)*(1-2i)").Calculate());

		// Vectors and matrices
		t.Add(new RealMatrixVariable("m", Matrix.Create(new double[,] { { 1, 2 }, { 3, 4 } })));
		Console.WriteLine("m*m = " + t.BuildFormula("m*m").Calculate());

		// An analytic basis
		Polynomial p = new Polynomial("x", "c", 4, Indexing.Increasing);
		Console.WriteLine(p.Expression + " at x = 2, c = (1, 1, 1, 1) is " + p.F(Vector.Create(2.0), Vector.Create(1.0, 1, 1, 1)));

		// A function of one variable and its derivative
		AnalyticalUnivariableFunction f = new AnalyticalUnivariableFunction("x", "k*x^2+sin(x)", k);
		Console.WriteLine("d/dx k*x^2+sin(x) = " + f.DerivativeExpression + ", at x = 1: " + f.Differentiate(1));

		// A function of several variables and its gradient
		AnalyticalMultivariableFunctional g = new AnalyticalMultivariableFunctional(new[] { "x", "y" }, "x^2*y+k*y", k);
		Console.WriteLine("gradient of x^2*y+k*y at (1, 2) is " + g.Gradient(Vector.Create(1.0, 2)));

		// An ODE right-hand side
		AnalyticalODE ode = new AnalyticalODE("t", "y", "-k*y", k);
		Console.WriteLine("y' = -k*y at y = 2 is " + ode.F(0, Vector.Create(2.0), null));

		// A linear fitting basis
		PolynomBasis b = new PolynomBasis("x", "c", 3, Indexing.Increasing);
		DenseVector<double> values = Vector.Create<double>(3);
		b.FillDerivatives(3, values);
		Console.WriteLine("derivatives of 1, x, x^2 at x = 3 are " + values);

		// A nonlinear curve
		GeneralAnalyticalCurve c = new GeneralAnalyticalCurve("x", new[] { "a", "b" }, "a*e^(b*x)", null);
		c.Parameters[0] = 2;
		c.Parameters[1] = 0.5;
		Console.WriteLine(c.Expression + " with a = 2, b = 0.5: value " + c.ValueAt(2) + ", slope " + c.SlopeAt(2) + " at x = 2");
	}
}
