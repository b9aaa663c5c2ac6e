/*
 * A unary operation. Simplification folds the negation and the square root of a number and
 * removes a double negation; the operation then passes its operand on, its type Unknown.
 */
using System;
using System.Collections.Generic;
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
    public class UnaryOperatorExpression : StructuredExpression
    {
        /// <summary>
        /// Unknown makes the node pass everything on to its operand.
        /// </summary>
        protected OperatorType type;
        protected BaseExpression operand;

        public UnaryOperatorExpression(string aValue, OperatorType aType, BaseExpression anOperand)
            : base(aValue)
        {
            type = aType;
            operand = anOperand;
        }

        public static BaseExpression Negate(BaseExpression a)
        {
            return new UnaryOperatorExpression(null, OperatorType.Minus, a);
        }

        public static BaseExpression Sqrt(BaseExpression a)
        {
            return new UnaryOperatorExpression(null, OperatorType.SquareRoot, a);
        }

        /// <summary>
        /// The operator type; Unknown once simplification has removed the operator.
        /// </summary>
        public OperatorType Type
        {
            get { return type; }
        }

        public BaseExpression Operand
        {
            get { return operand; }
        }

        protected override int ReplaceInside(string vName, BaseExpression expr)
        {
            // The operand is wrapped in a list so ReplaceInList can swap it out, then the result
            // is written back.
            List<BaseExpression> l = new List<BaseExpression>() { operand };
            int n = ReplaceInList(l, vName, expr);
            operand = l[0];
            return n;
        }

        protected internal override BaseExpression Reduce()
        {
            return type == OperatorType.Unknown ? operand.Reduce() : this;
        }

        protected internal override int GetOperandPrecedence()
        {
            return type == OperatorType.Unknown ? operand.GetOperandPrecedence() : Utilities.GetOperatorPrecedence(type);
        }

        public override string Reconstruct()
        {
            if (type == OperatorType.Unknown) return operand.Reconstruct();
            OperatorPosition position = Utilities.GetOperatorPosition(type);
            int p = Utilities.GetOperatorPrecedence(type), q = operand.GetOperandPrecedence();
            // A prefix operator brackets an operand that binds no tighter. With the table, - over
            // a + b has p 6 and q 5, and - over -x has q 6, so both get brackets. A postfix
            // operator brackets only a looser operand, so a * b with q 7 is bracketed under ! with
            // p 9.
            bool bracketed = position == OperatorPosition.Prefix ? q <= p : position == OperatorPosition.Postfix && q < p;
            return Builder.BuildUnaryOperation(type.GetOperatorSign(), operand.Reconstruct(), position, bracketed);
        }

        public override bool IsConstant()
        {
            return operand.IsConstant();
        }

        public override bool DependsOn(string vName)
        {
            return operand.DependsOn(vName);
        }

        /// <summary>
        /// The negation and the square root have derivatives; another operator has none.
        /// </summary>
        public override BaseExpression Derivative(DerivativeContext context, string vName)
        {
            if (type == OperatorType.Unknown) return operand.Derivative(context, vName);
            if (!DependsOn(vName)) return LiteralExpression.Zero;
            switch (type)
            {
                // (-u)' = -u' and (√u)' = u' / (2√u).
                case OperatorType.Minus: return -operand.Derivative(context, vName);
                case OperatorType.SquareRoot: return operand.Derivative(context, vName) / (2 * Sqrt(operand));
                default: throw new OperatorDerivativeException(type);
            }
        }

        public override void Simplify()
        {
            // The operand is simplified and reduced first, so the checks below see a bare literal
            // or inner negation rather than a wrapper of type Unknown.
            operand.Simplify();
            operand = operand.Reduce();
            double x;
            UnaryOperatorExpression inner = operand as UnaryOperatorExpression;
            if (type == OperatorType.Minus && LiteralExpression.IsNumber(operand, out x))
            {
                // -3 becomes the literal -3.
                type = OperatorType.Unknown;
                operand = LiteralExpression.MakeLiteral(-x);
            }
            else if (type == OperatorType.Minus && inner != null && inner.type == OperatorType.Minus)
            {
                // -(-u) becomes u.
                type = OperatorType.Unknown;
                operand = inner.operand;
            }
            else if (type == OperatorType.SquareRoot && LiteralExpression.IsNumber(operand, out x) && x >= 0)
            {
                type = OperatorType.Unknown;
                operand = LiteralExpression.MakeLiteral(Math.Sqrt(x));
            }
        }

        public override string ToString()
        {
            return "Unary Operator: " + type.GetOperatorSign();
        }

        public override string Print(int level)
        {
            if (type == OperatorType.Unknown) return operand.Print(level);
            return new string(' ', level * 2) + ToString() + Environment.NewLine + operand.Print(level + 1);
        }
    }
}
