/*
 * The root of the expression tree. Every node keeps the text it was built from, rebuilds its text
 * from its children, tells whether it is constant or depends on a variable, differentiates itself
 * and simplifies itself in place. A node that simplifies to one of its children keeps that child
 * as its only operand and passes everything on to it; Reduce returns the node that stands for it.
 * Numbers mix with nodes through an implicit conversion, so 1 / x and x ^ 2 build trees.
 */
using System;
using System.Collections.Generic;
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
    public abstract class BaseExpression
    {
        /// <summary>
        /// Source text; null for a node made by a factory.
        /// </summary>
        protected string value;

        public BaseExpression(string aValue)
        {
            value = aValue;
        }

        /// <summary>
        /// The source text, or the rebuilt text of a node made by a factory.
        /// </summary>
        public string PrimaryValue
        {
            get { return value ?? Reconstruct(); }
        }

        #region Abstract and virtual methods
        public abstract string Reconstruct();

        public abstract bool IsConstant();

        public abstract bool DependsOn(string vName);

        public abstract BaseExpression Derivative(DerivativeContext context, string vName);

        /// <summary>
        /// Simplifies the expression in place; a simple expression is already as simple as it gets.
        /// </summary>
        public virtual void Simplify()
        {
        }

        public abstract string Print(int level);

        /// <summary>
        /// The node that stands for this one: itself, or the only operand it passes on.
        /// </summary>
        protected internal virtual BaseExpression Reduce()
        {
            return this;
        }

        /// <summary>
        /// The precedence the expression has as an operand; names, numbers and calls bind tightest.
        /// </summary>
        protected internal virtual int GetOperandPrecedence()
        {
            return int.MaxValue;
        }
        #endregion

        #region List helpers
        protected List<string> GetReconstructed(List<BaseExpression> expressions)
        {
            if (expressions == null) return null;
            List<string> res = new List<string>(expressions.Count);
            for (int i = 0; i < expressions.Count; i++)
            {
                res.Add(expressions[i] == null ? Symbols.NullValue : expressions[i].Reconstruct());
            }
            return res;
        }

        protected bool IsDependant(List<BaseExpression> expressions, string vName)
        {
            if (expressions == null) return false;
            for (int i = 0; i < expressions.Count; i++)
            {
                if (expressions[i] != null && expressions[i].DependsOn(vName)) return true;
            }
            return false;
        }

        protected static bool IsConstantList(List<BaseExpression> expressions)
        {
            if (expressions == null) return true;
            for (int i = 0; i < expressions.Count; i++)
            {
                if (expressions[i] != null && !expressions[i].IsConstant()) return false;
            }
            return true;
        }

        /// <summary>
        /// Simplifies every item; with reduce, each item is also replaced by the node that stands
        /// for it.
        /// </summary>
        protected void SimplifyList(List<BaseExpression> expressions, bool reduce)
        {
            if (expressions == null) return;
            for (int i = 0; i < expressions.Count; i++)
            {
                if (expressions[i] == null) continue;
                expressions[i].Simplify();
                if (reduce) expressions[i] = expressions[i].Reduce();
            }
        }

        protected static string PrintList(string caption, List<BaseExpression> expressions, int level)
        {
            string res = String.Empty;
            if (expressions == null) return res;
            res += Environment.NewLine + new string(' ', level * 2) + " " + caption + ":";
            for (int i = 0; i < expressions.Count; i++)
            {
                res += Environment.NewLine + (expressions[i] == null
                    ? new string(' ', level * 2 + 2) + Symbols.NullValue : expressions[i].Print(level + 1));
            }
            return res;
        }
        #endregion

        #region Factories
        public static BaseExpression Build(string text)
        {
            return Parser.Parse(text);
        }

        public static BaseExpression CreateBinaryExpression(string aValue, BinaryOperationType type, List<string> signs, List<BaseExpression> operands)
        {
            switch (type)
            {
                case BinaryOperationType.Logical: return new LogicalExpression(aValue, signs, operands);
                case BinaryOperationType.Relational: return new RelationalExpression(aValue, signs, operands);
                case BinaryOperationType.Sum: return new SumExpression(aValue, signs, operands);
                case BinaryOperationType.Product: return new ProductExpression(aValue, signs, operands);
                case BinaryOperationType.Power: return new PowerExpression(aValue, signs, operands);
                case BinaryOperationType.Arrow: return new ArrowExpression(aValue, signs, operands);
                default: throw new UnsupportedExpressionTypeException(type);
            }
        }
        #endregion

        #region Operators
        public static implicit operator BaseExpression(double x)
        {
            return LiteralExpression.MakeLiteral(x);
        }

        public static BaseExpression operator -(BaseExpression a)
        {
            return UnaryOperatorExpression.Negate(a);
        }

        public static BaseExpression operator +(BaseExpression a, BaseExpression b)
        {
            return SumExpression.MakeSum(a, b);
        }

        public static BaseExpression operator -(BaseExpression a, BaseExpression b)
        {
            return SumExpression.MakeDifference(a, b);
        }

        public static BaseExpression operator *(BaseExpression a, BaseExpression b)
        {
            return ProductExpression.MakeProduct(a, b);
        }

        public static BaseExpression operator /(BaseExpression a, BaseExpression b)
        {
            return ProductExpression.MakeDivision(a, b);
        }

        public static BaseExpression operator ^(BaseExpression a, BaseExpression b)
        {
            return PowerExpression.MakePower(a, b);
        }
        #endregion
    }
}
