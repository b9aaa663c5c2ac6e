/*
 * Exercises the formula engine end to end. Text is parsed into expression trees, simplified and
 * rebuilt as text, then differentiated symbolically by a Translator, compiled and evaluated
 * against that Translator's variables. Each helper builds a fresh tree or formula on every call,
 * so only the Translator a test sets up carries state between its assertions.
 */
using System;
using Analytics;
using Analytics.Operators;
using Analytics.Syntactic;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Formula text, symbolic derivatives, compiled real formulas.
	/// </summary>
	public class FormulaEngineTests
	{
		private static double Eval(Translator t, string text)
		{
			// Calculate returns an object, and the cast assumes a double result, so this helper
			// suits numeric formulas only.
			return (double)t.BuildFormula(text).Calculate();
		}

		private static string Simplified(string text)
		{
			BaseExpression e = BaseExpression.Build(text);
			e.Simplify();
			return e.Reconstruct();
		}

		[Fact]
		public void ParsesSimplifiesAndRebuildsText()
		{
			string text = BaseExpression.Build("(x+1)*(x-1)").Reconstruct();
			Assert.Equal("(x+1)*(x-1)", text);
			Assert.Equal(text, BaseExpression.Build(text).Reconstruct());
			// 2*3 folds to 6, x*1 becomes x and +0 drops, leaving 6+x.
			Assert.Equal("6+x", Simplified("2*3+x*1+0"));
			Expression x = (Expression)"x";
			string square = (string)(x * x + (Expression)"0");
			Assert.Equal("x*x", square);
		}

		[Fact]
		public void DerivativesEvaluateToAnalyticValues()
		{
			Translator t = new Translator();
			t.Add("x", 2);
			t.Add("a", 1.5);
			t.Add("b", 0.5);
			// At x=2 the chain rule gives cos(x^2)*2x = cos(4)*4. The later lines check ln 2 + 1,
			// a*b*e^(b*x) = 1.5*0.5*e, 1/(x*ln 2), 3x^2 = 12 and 1/(2*√2) = 0.5/√2.
			Assert.Equal(Math.Cos(4) * 4, Eval(t, t.Derivative("sin(x^2)", "x")), 12);
			Assert.Equal(Math.Log(2) + 1, Eval(t, t.Derivative("x*ln(x)", "x")), 12);
			Assert.Equal(1.5 * 0.5 * Math.Exp(1), Eval(t, t.Derivative("a*e^(b*x)", "x")), 12);
			Assert.Equal(1 / (2 * Math.Log(2)), Eval(t, t.Derivative("log[2](x)", "x")), 12);
			Assert.Equal(3 * 4, Eval(t, t.Derivative("pow[3](x)", "x")), 12);
			Assert.Equal(0.5 / Math.Sqrt(2), Eval(t, t.Derivative("root[2](x)", "x")), 12);
		}

		[Fact]
		public void CompiledFormulasFollowVariablesAndRaiseErrors()
		{
			Translator t = new Translator();
			t.Add("x", 3);
			var f = t.BuildFormula("x^2+2*x+1");
			Assert.Equal(16.0, f.Calculate());
			// The compiled formula reads the variable's current value on each Calculate, so
			// changing x from 3 to 4 moves the result from 16 to 25 without rebuilding it.
			t.Variables["x"].Value = 4.0;
			Assert.Equal(25.0, f.Calculate());
			Assert.Equal(1, Eval(t, "sin(Pi/2)"), 15);
			t.Variables["x"].Value = 3.0;
			// A comparison compiles to a boolean result, so it is compared as an object instead of
			// being cast to double.
			Assert.Equal(true, t.BuildFormula("x>2").Calculate());
			Assert.Throws<SyntaxException>(() => t.BuildFormula("2+"));
			Assert.Throws<VariableNotFoundException>(() => t.BuildFormula("y+1"));
			Assert.Throws<FunctionNotFoundException>(() => t.BuildFormula("foo(x)"));
		}
	}
}
