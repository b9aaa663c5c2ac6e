/*
 * A literal: its text is one that a registered literal evaluator accepts. A real number also
 * keeps its value, which simplification folds; other literals, such as complex numbers, stay as
 * written.
 */
using System;
using System.Globalization;
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
    public class LiteralExpression : SimpleExpression
    {
        public static readonly BaseExpression Zero = MakeLiteral(0), Unit = MakeLiteral(1);

        protected bool isReal;
        protected double real;

        public LiteralExpression(string aValue)
            : base(aValue)
        {
            isReal = Parser.IsReal(aValue, CultureInfo.InvariantCulture, out real);
        }

        public static BaseExpression MakeLiteral(double x)
        {
            return new LiteralExpression(x.ToString("R", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// True when the literal is a real number, given in x.
        /// </summary>
        internal bool IsNumber(out double x)
        {
            x = real;
            return isReal;
        }

        internal static bool IsNumber(BaseExpression e, out double x)
        {
            x = 0;
            LiteralExpression l = e == null ? null : e.Reduce() as LiteralExpression;
            return l != null && l.IsNumber(out x);
        }

        public static bool IsZero(BaseExpression e)
        {
            double x;
            return IsNumber(e, out x) && x == 0;
        }

        public static bool IsUnit(BaseExpression e)
        {
            double x;
            return IsNumber(e, out x) && x == 1;
        }

        public static bool IsInfinity(BaseExpression e)
        {
            double x;
            return IsNumber(e, out x) && double.IsInfinity(x);
        }

        public static bool IsNaN(BaseExpression e)
        {
            double x;
            return IsNumber(e, out x) && double.IsNaN(x);
        }

        public override string Reconstruct()
        {
            return value;
        }

        public override bool IsConstant()
        {
            return true;
        }

        public override bool DependsOn(string vName)
        {
            return false;
        }

        public override BaseExpression Derivative(DerivativeContext context, string vName)
        {
            return Zero;
        }

        /// <summary>
        /// A negative number binds as a prefix minus does; a literal that is no real number, such
        /// as 3+4i, is always put in brackets as an operand.
        /// </summary>
        protected internal override int GetOperandPrecedence()
        {
            if (!isReal) return 0;
            if (real < 0 || value.StartsWith("-", StringComparison.Ordinal)) return Utilities.GetOperatorPrecedence(OperatorType.Minus);
            return int.MaxValue;
        }

        public override string ToString()
        {
            return "Literal: " + value;
        }

        public override string Print(int level)
        {
            return new string(' ', level * 2) + ToString();
        }
    }
}
