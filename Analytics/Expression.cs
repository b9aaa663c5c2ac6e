/*
 * Keeps a formula in two synchronized forms: its text and a parsed Syntactic tree. Building from a
 * string parses and simplifies the tree but keeps the text exactly as given. Building from a tree
 * simplifies it, then regenerates the text by reconstruction. Every operator and power function
 * hands the operands' trees to a Syntactic factory and wraps the result through the tree
 * constructor, so computed values always carry reconstructed text. The zero, unit, infinity and
 * NaN checks run on the tree.
 */
using System;
using System.Linq;

namespace Analytics
{
	public struct Expression
	{
		/// <summary>
		/// Text form; for string-built values it stays as passed and is not rewritten after
		/// simplification.
		/// </summary>
		private string data;
		/// <summary>
		/// Tree form; null when the text is null or empty.
		/// </summary>
		private Syntactic.BaseExpression expression;

		/// <summary>
		/// Each constant goes through the implicit string cast, so its Symbols text is parsed and simplified
		/// during type initialization.
		/// </summary>
		public static readonly Expression Zero = Symbols.ZeroString, 
		                                  Unit = Symbols.UnitString, 
		                                  Infinity = Symbols.InfinityString,
		                                  NaN = Symbols.NaNName;

		private void SimplifyExpression()
		{
			// The check is needed because default(Expression) and empty-text values carry no tree.
			if (this.expression != null)
				this.expression.Simplify();
		}

		private void UpdateExpression()
		{
			// Null or empty text yields no tree instead of calling Build.
			if (String.IsNullOrEmpty(this.data))
				this.expression = null;
			else
			{
				this.expression = Syntactic.BaseExpression.Build(this.data);
				// Simplify runs in place on the freshly built tree.
				SimplifyExpression();
			}
		}

		private void UpdateData()
		{
			// A missing tree maps to String.Empty rather than null.
			if (this.expression == null)
				this.data = String.Empty;
			else
				this.data = this.expression.Reconstruct();
		}

		private Expression(string value)
		{
			// A struct constructor must assign every field before it calls an instance method, so
			// expression is cleared before UpdateExpression runs.
			this.expression = null;
			this.data = value;
			UpdateExpression();
		}

		private Expression(Syntactic.BaseExpression value)
		{
			this.data = null;
			// Simplification must come before UpdateData so the text reflects the simplified tree.
			this.expression = value;
			SimplifyExpression();
			UpdateData();
		}

		#region Implicit casting operators from/to string

		public static implicit operator string(Expression value)
		{
			// Returns the stored text; this is null for default(Expression).
			return value.data;
		}

		public static implicit operator Expression(string value)
		{
			return new Expression(value);
		}
		#endregion

		#region Arithmetic operators

		public static Expression operator-(Expression operand)
		{
			// The operand's tree may be null for an empty expression; it is passed to the factory
			// as is.
			return new Expression(Syntactic.UnaryOperatorExpression.Negate(operand.expression));
		}

		public static Expression operator+(Expression left, Expression right)
		{
			return new Expression(Syntactic.SumExpression.MakeSum(left.expression, right.expression));
		}

		public static Expression operator-(Expression left, Expression right)
		{
			return new Expression(Syntactic.SumExpression.MakeDifference(left.expression, right.expression));
		}

		public static Expression operator*(Expression left, Expression right)
		{
			return new Expression(Syntactic.ProductExpression.MakeProduct(left.expression, right.expression));
		}

		public static Expression operator/(Expression left, Expression right)
		{
			return new Expression(Syntactic.ProductExpression.MakeDivision(left.expression, right.expression));
		}

		public static Expression operator^(Expression left, Expression right)
		{
			return new Expression(Syntactic.PowerExpression.MakePower(left.expression, right.expression));
		}
		#endregion

		#region Power functions : Sqr, Sqrt

		public static Expression Sqr(Expression argument)
		{
			return new Expression(Syntactic.PowerExpression.MakeSquare(argument.expression));
		}

		public static Expression Sqrt(Expression argument)
		{
			return new Expression(Syntactic.PowerExpression.MakeSquareRoot(argument.expression));
		}
		#endregion

		public bool IsZero()
		{
			return Syntactic.LiteralExpression.IsZero(this.expression);
		}

		public bool IsUnit()
		{
			return Syntactic.LiteralExpression.IsUnit(this.expression);
		}

		public bool IsInfinity()
		{
			return Syntactic.LiteralExpression.IsInfinity(this.expression);
		}

		public bool IsNaN()
		{
			return Syntactic.LiteralExpression.IsNaN(this.expression);
		}
	}
}
