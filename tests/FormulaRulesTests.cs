/*
 * Pins down single rules of the formula engine one case at a time. These cover operator precedence
 * and grouping, comparison results, simplification, round-tripping of rebuilt text, derivative
 * values, and which exception each kind of bad input raises. Most cases evaluate through a
 * Translator made by At, which sets x to the given value and fixes y at 2. Eval defaults x to 3,
 * so the expected numbers below are worked at x=3, y=2.
 */
using Analytics;
using Analytics.Operators;
using Analytics.Syntactic;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The parsing, simplification, derivative and compilation rules the formula text, derivative and compilation jobs rest on.
	/// </summary>
	public class FormulaRulesTests
	{
		private static Translator At(double x)
		{
			Translator t = new Translator();
			t.Add("x", x);
			t.Add("y", 2);
			return t;
		}

		private static object Eval(string text, double x = 3)
		{
			return At(x).BuildFormula(text).Calculate();
		}

		private static string Simplified(string text)
		{
			BaseExpression e = BaseExpression.Build(text);
			e.Simplify();
			return e.Reconstruct();
		}

		/// <summary>
		/// -x^2 = -9 shows that power binds tighter than unary minus. 2^3^2 = 2^9 = 512 groups
		/// right to left, and 12/x/2 = (12/3)/2 = 2 groups left to right. |3-5| + √4 = 4. The last
		/// case gives 0 + 2*1 + 4*1 = 6, with # turning a false condition into 0 and a true one
		/// into 1.
		/// </summary>
		[Theory]
		[InlineData("-x^2", -9)]
		[InlineData("-x+1", -2)]
		[InlineData("2^3^2", 512)]
		[InlineData("1e-5*x+1", 1.00003)]
		[InlineData("2*-x", -6)]
		[InlineData("12/x/2", 2)]
		[InlineData("|x-5| + √(x+1)", 4)]
		[InlineData("#(x>1 && y>2) + 2*#(x<1 || y==2) + 4*#!(y>2)", 6)]
		public void OperatorsGroupByPrecedence(string text, double expected)
		{
			Assert.Equal(expected, (double)Eval(text), 12);
		}

		[Theory]
		[InlineData("==", false, true, false, false)]
		[InlineData("~=", false, true, true, false)]
		[InlineData("!=", true, false, true, true)]
		[InlineData(">", false, false, false, true)]
		[InlineData("<", true, false, true, false)]
		[InlineData(">=", false, true, false, true)]
		[InlineData("<=", true, true, true, false)]
		public void ComparisonsAnswerEachWay(string sign, bool toFour, bool toThree, bool toNearThree, bool toTwo)
		{
			// Each row gives the result of comparing x, held at 3, with 4, 3, a value just above
			// 3, and 2. In a double, 3+1e-15 differs from 3, so == is false there while ~= is
			// true.
			string[] right = { "4", "3", "3+1e-15", "2" };
			bool[] expected = { toFour, toThree, toNearThree, toTwo };
			for (int i = 0; i < right.Length; i++)
			{
				Assert.Equal(expected[i], Eval("x" + sign + "(" + right[i] + ")"));
			}
		}

		[Theory]
		[InlineData("(x+1")]
		[InlineData("x+1)")]
		[InlineData("f(,x)")]
		[InlineData("")]
		public void MalformedTextRaisesSyntaxException(string text)
		{
			// Build alone, with no Translator, already rejects unbalanced brackets, an empty
			// argument and empty text.
			Assert.Throws<SyntaxException>(() => BaseExpression.Build(text));
		}

		[Theory]
		[InlineData("2$x")]
		[InlineData("2x")]
		public void UnknownSignOrNameRaisesUnknownExpressionException(string text)
		{
			// 2x is rejected rather than read as 2*x.
			Assert.Throws<UnknownExpressionException>(() => BaseExpression.Build(text));
		}

		/// <summary>
		/// 0*x*z is removed, but 0/0 is left as written rather than folded. Pi stays a name, and
		/// e^1 reduces to e.
		/// </summary>
		[Theory]
		[InlineData("x^0", "1")]
		[InlineData("x^1+0", "x")]
		[InlineData("0*x+y", "y")]
		[InlineData("0/0+y-0*x*z", "0/0+y")]
		[InlineData("--x", "x")]
		[InlineData("2*3*x/6", "x")]
		[InlineData("a-(b-c)", "a-b+c")]
		[InlineData("Pi*2+e^1", "Pi*2+e")]
		public void SimplificationFoldsNumbersAndKeepsNames(string text, string expected)
		{
			Assert.Equal(expected, Simplified(text));
		}

		[Theory]
		[InlineData("(-2)^x")]
		[InlineData("2^(-x)")]
		[InlineData("(x+1)*(y-1)/(x-y)")]
		[InlineData("-(x+y)^2")]
		[InlineData("x-(y-1)")]
		[InlineData("log[2](x)*c")]
		public void RebuiltTextParsesBackToTheSameValue(string text)
		{
			// The text rebuilt once must rebuild to itself, and it must evaluate to the same value
			// as the original. This means any brackets Reconstruct drops or adds may not change
			// grouping. c is added because the last case uses it.
			Translator t = At(3);
			t.Add("c", 4);
			string rebuilt = BaseExpression.Build(text).Reconstruct();
			Assert.Equal(rebuilt, BaseExpression.Build(rebuilt).Reconstruct());
			Assert.Equal((double)t.BuildFormula(text).Calculate(), (double)t.BuildFormula(rebuilt).Calculate(), 12);
		}

		[Fact]
		public void ExpressionStructChecksSpecialValuesAndReplaceSubstitutes()
		{
			Assert.True(((Expression)"0*x").IsZero());
			Assert.True(((Expression)"x^0").IsUnit());
			Assert.True(Expression.Infinity.IsInfinity());
			Assert.True(Expression.NaN.IsNaN());
			Assert.Equal("x^2", (string)Expression.Sqr((Expression)"x"));
			Assert.Equal("sqrt(x)", (string)Expression.Sqrt((Expression)"x"));

			StructuredExpression e = (StructuredExpression)BaseExpression.Build("sin(x)+x*y");
			// Replace returns the number of occurrences it substituted, here the two x's. The
			// inserted sum is bracketed where it becomes a factor.
			Assert.Equal(2, e.Replace("x", BaseExpression.Build("z+1")));
			Assert.Equal("sin(z+1)+(z+1)*y", e.Reconstruct());
		}

		/// <summary>
		/// At x=3, y=2: d(x/y)/dy = -3/4, d(x^x)/dx = x^x*(ln x + 1) = 27*(ln 3 + 1), d(-cos x)/dx
		/// = sin 3, and d(√x)/dx = 1/(2√3). foo(y) has no rule, but it does not depend on x, so its
		/// derivative is 0.
		/// </summary>
		[Theory]
		[InlineData("x/y", "x", 0.5)]
		[InlineData("x/y", "y", -0.75)]
		[InlineData("x^x", "x", 27 * 2.0986122886681098)]
		[InlineData("-cos(x)", "x", 0.14112000805986721)]
		[InlineData("√x", "x", 0.28867513459481287)]
		[InlineData("foo(y)", "x", 0)]
		public void DerivativeRulesGiveAnalyticValues(string text, string variable, double expected)
		{
			Translator t = At(3);
			Assert.Equal(expected, (double)t.BuildFormula(t.Derivative(text, variable)).Calculate(), 12);
		}

		[Fact]
		public void DerivativesWithoutRulesRaiseDerivativeExceptions()
		{
			Translator t = new Translator();
			// An unknown function, a comparison, and the ! and . operators have no derivative
			// rule, and each raises its own exception type.
			Assert.Throws<FunctionDerivativeException>(() => t.Derivative("foo(x)", "x"));
			Assert.Throws<OperationsDerivativeException>(() => t.Derivative("x>1", "x"));
			Assert.Throws<OperatorDerivativeException>(() => t.Derivative("!x", "x"));
			Assert.Throws<OperatorDerivativeException>(() => t.Derivative("x.y", "x"));
		}

		[Fact]
		public void CompilingRaisesNotFoundAndTypeExceptions()
		{
			Translator t = At(3);
			// A comparison yields a boolean, so negating it or adding a number to it finds no
			// matching operator. sin with two arguments finds no matching function, x[0] is
			// reported as a missing variable, and x, which holds a double, refuses a string value.
			Assert.Throws<UnaryOperatorNotFoundException>(() => t.BuildFormula("-(x>1)"));
			Assert.Throws<BinaryOperatorNotFoundException>(() => t.BuildFormula("(x>1)+1"));
			Assert.Throws<FunctionNotFoundException>(() => t.BuildFormula("sin(x,x)"));
			Assert.Throws<VariableNotFoundException>(() => t.BuildFormula("x[0]"));
			Assert.Throws<VariableValueTypeException>(() => t.Variables["x"].Value = "three");
		}

		[Fact]
		public void OperandTypesWithoutAnOperatorMethodHaveNoOperator()
		{
			// decimal has no power operator method, so FindBinary returns null rather than
			// throwing.
			OperatorSet operators = new AutoOperations().Operators;
			Assert.Null(operators.FindBinary(OperatorType.Power, typeof(decimal), typeof(decimal)));
		}
	}
}
