/*
 * Powers. Simplification folds a power of numbers, turns x^0 into 1, x^1 into x and 1^x into 1.
 * PowerDerivative differentiates a power whose base, exponent or both depend on the variable.
 */
using System;
using System.Collections.Generic;
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
    public class PowerExpression : BinaryOperationsExpression
    {
        private static readonly string power = OperatorType.Power.GetOperatorSign();

        protected override BinaryOperationType GetBinaryType()
        {
            return BinaryOperationType.Power;
        }

        public PowerExpression(string aValue, List<string> theOperators, List<BaseExpression> theOperands)
            : base(aValue, theOperators, theOperands)
        { }

        public static BaseExpression MakePower(BaseExpression a, BaseExpression b)
        {
            return new PowerExpression(null, new List<string>() { power }, new List<BaseExpression>() { a, b });
        }

        public static BaseExpression MakeSquare(BaseExpression a)
        {
            return MakePower(a, LiteralExpression.MakeLiteral(2));
        }

        public static BaseExpression MakeSquareRoot(BaseExpression a)
        {
            return FunctionExpression.CreateSimple("sqrt", a);
        }

        /// <summary>
        /// The exponent of the first operand: the second operand, or the power of the rest.
        /// </summary>
        private BaseExpression GetExponent()
        {
            if (operands.Count == 2) return operands[1];
            return new PowerExpression(null, operators.GetRange(1, operators.Count - 1), operands.GetRange(1, operands.Count - 1));
        }

        /// <summary>
        /// Derivative of expr^power: power*expr^(power-1)*expr' for a constant exponent,
        /// expr^power*ln(expr)*power' for a constant base, and the sum of both terms, written
        /// expr^power*(power'*ln(expr)+power*expr'/expr), when both vary. The logarithm of e is 1.
        /// </summary>
        public static BaseExpression PowerDerivative(BaseExpression expr, BaseExpression power, DerivativeContext context, string vName)
        {
            bool exprDepends = expr.DependsOn(vName), powerDepends = power.DependsOn(vName);
            if (!exprDepends && !powerDepends) return LiteralExpression.Zero;
            if (!powerDepends)
            {
                return power * (expr ^ (power - 1)) * expr.Derivative(context, vName);
            }
            VariableExpression v = expr.Reduce() as VariableExpression;
            BaseExpression powerTerm = power.Derivative(context, vName);
            if (v == null || v.Name != Symbols.EulerString)
            {
                powerTerm = powerTerm * FunctionExpression.CreateSimple(Symbols.NaturalLogarithm, expr);
            }
            if (!exprDepends)
            {
                return (expr ^ power) * powerTerm;
            }
            return (expr ^ power) * (powerTerm + power * expr.Derivative(context, vName) / expr);
        }

        public override BaseExpression Derivative(DerivativeContext context, string vName)
        {
            if (operands.Count == 1) return operands[0].Derivative(context, vName);
            return PowerDerivative(operands[0], GetExponent(), context, vName);
        }

        public override void Simplify()
        {
            SimplifyOperands();
            if (operands.Count != 2) return;
            double a, b;
            bool aNumber = LiteralExpression.IsNumber(operands[0], out a), bNumber = LiteralExpression.IsNumber(operands[1], out b);
            if (bNumber && b == 0 || aNumber && a == 1) SetSingle(LiteralExpression.Unit);
            else if (bNumber && b == 1) SetSingle(operands[0]);
            else if (aNumber && bNumber) SetSingle(LiteralExpression.MakeLiteral(Math.Pow(a, b)));
        }
    }
}
