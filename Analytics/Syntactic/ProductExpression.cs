/*
 * Products and quotients, and the dot product. Simplification takes in the factors of inner
 * products and negations, multiplies the numbers into one factor in the place of the first,
 * drops a factor 1, turns a product with a factor 0 into 0 and moves a negative sign in front.
 * A chain with a dot product only has its operands simplified.
 */
using System;
using System.Collections.Generic;
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
    public class ProductExpression : BinaryOperationsExpression
    {
        /// <summary>
        /// Operators are told apart by comparing them with these sign strings.
        /// </summary>
        private static readonly string times = OperatorType.Multiply.GetOperatorSign(), divide = OperatorType.Divide.GetOperatorSign();

        protected override BinaryOperationType GetBinaryType()
        {
            return BinaryOperationType.Product;
        }

        public ProductExpression(string aValue, List<string> theOperators, List<BaseExpression> theOperands)
            : base(aValue, theOperators, theOperands)
        { }

        public static BaseExpression MakeProduct(BaseExpression a, BaseExpression b)
        {
            return new ProductExpression(null, new List<string>() { times }, new List<BaseExpression>() { a, b });
        }

        public static BaseExpression MakeDivision(BaseExpression a, BaseExpression b)
        {
            return new ProductExpression(null, new List<string>() { divide }, new List<BaseExpression>() { a, b });
        }

        private bool HasDot()
        {
            for (int i = 0; i < operators.Count; i++)
            {
                if (GetOperatorType(i) == OperatorType.Dot) return true;
            }
            return false;
        }

        /// <summary>
        /// The product and quotient rules, applied from left to right.
        /// </summary>
        public override BaseExpression Derivative(DerivativeContext context, string vName)
        {
            if (operands.Count == 1) return operands[0].Derivative(context, vName);
            if (!DependsOn(vName)) return LiteralExpression.Zero;
            // Only a chain that depends on the variable reaches this, so a dot chain free of it
            // still gets 0.
            if (HasDot()) throw new OperatorDerivativeException(OperatorType.Dot);

            // f holds the product of the operands so far and df its derivative, updated one
            // operand at a time. For 2*x: f=2 and df=0; then g=x with f constant gives df=2*1 and
            // f=2*x, left unsimplified.
            BaseExpression f = operands[0], df = f.Derivative(context, vName);
            for (int i = 1; i < operands.Count; i++)
            {
                BaseExpression g = operands[i];
                bool fConstant = !f.DependsOn(vName), gConstant = !g.DependsOn(vName);
                BaseExpression dg = g.Derivative(context, vName);
                if (operators[i - 1] == times)
                {
                    // The constant shortcuts leave out the term that a zero derivative would
                    // cancel.
                    if (gConstant) df = df * g;
                    else if (fConstant) df = f * dg;
                    else df = df * g + f * dg;
                    f = f * g;
                }
                else
                {
                    if (gConstant) df = df / g;
                    else if (fConstant) df = -(f * dg) / (g ^ 2);
                    else df = (df * g - f * dg) / (g ^ 2);
                    f = f / g;
                }
            }
            return df;
        }

        /// <summary>
        /// Flattens nested products without a dot, and minus signs, into one factor list; division
        /// flips the flag of inner divisors. For a/(b/c), b gets true^false, a divisor, and c
        /// true^true, a multiplier, giving a/b*c.
        /// </summary>
        private static void AddFactor(BaseExpression factor, bool division, List<BaseExpression> factors, List<bool> divisions, ref bool negative)
        {
            ProductExpression product = factor as ProductExpression;
            UnaryOperatorExpression unary = factor as UnaryOperatorExpression;
            if (product != null && !product.HasDot())
            {
                for (int i = 0; i < product.operands.Count; i++)
                {
                    AddFactor(product.operands[i], division ^ (i > 0 && product.operators[i - 1] == divide), factors, divisions, ref negative);
                }
            }
            else if (unary != null && unary.Type == OperatorType.Minus)
            {
                // Each minus flips the sign, so two of them cancel.
                negative = !negative;
                AddFactor(unary.Operand, division, factors, divisions, ref negative);
            }
            else
            {
                factors.Add(factor);
                divisions.Add(division);
            }
        }

        public override void Simplify()
        {
            SimplifyOperands();
            if (HasDot()) return;

            List<BaseExpression> factors = new List<BaseExpression>();
            List<bool> divisions = new List<bool>();
            bool negative = false;
            for (int i = 0; i < operands.Count; i++)
            {
                AddFactor(operands[i], i > 0 && operators[i - 1] == divide, factors, divisions, ref negative);
            }

            List<BaseExpression> kept = new List<BaseExpression>();
            List<bool> keptDivisions = new List<bool>();
            double constant = 1, x;
            int at = -1;
            bool byZero = false;
            for (int i = 0; i < factors.Count; i++)
            {
                // A division by the number 0 is kept as written.
                bool number = LiteralExpression.IsNumber(factors[i], out x);
                if (number && !(divisions[i] && x == 0))
                {
                    constant = divisions[i] ? constant / x : constant * x;
                    // at is the kept position of the first number, so the folded constant takes
                    // its place: x*2*y*3 keeps x and y with at=1 and becomes x*6*y.
                    if (at < 0) at = kept.Count;
                }
                else
                {
                    // A kept divisor 0 is remembered so that a zero constant does not turn the
                    // product into 0: for 0/0 the constant is 0, the divisor stays, and 0/0 is
                    // rebuilt.
                    byZero |= number;
                    kept.Add(factors[i]);
                    keptDivisions.Add(divisions[i]);
                }
            }
            if (constant == 0 && !byZero)
            {
                SetSingle(LiteralExpression.Zero);
                return;
            }
            if (constant < 0)
            {
                negative = !negative;
                // The sign of the constant moves to the negative flag so the constant is written
                // positive.
                constant = -constant;
            }
            // A constant of 1 is left out unless no other factor remains, as for 2/2, which
            // becomes 1.
            if (constant != 1 || kept.Count == 0)
            {
                kept.Insert(Math.Max(at, 0), LiteralExpression.MakeLiteral(constant));
                keptDivisions.Insert(Math.Max(at, 0), false);
            }
            // When the first factor is a divisor, as in 1/x where the 1 was folded away, a 1 is
            // put in front so the chain starts with a multiplied operand.
            if (keptDivisions[0])
            {
                kept.Insert(0, LiteralExpression.Unit);
                keptDivisions.Insert(0, false);
            }

            List<string> signs = new List<string>();
            for (int i = 1; i < kept.Count; i++)
            {
                signs.Add(keptDivisions[i] ? divide : times);
            }
            // Without a sign and with several factors, this product is rewritten in place.
            if (!negative && kept.Count > 1)
            {
                operands = kept;
                operators = signs;
                return;
            }
            // Otherwise the one factor, or a new product of the kept ones, is negated if needed,
            // simplified and reduced, then set in place of this product; for (-2)*x the constant
            // becomes 2 with the sign flipped, giving the negation of 2*x.
            BaseExpression result = kept.Count == 1 ? kept[0] : new ProductExpression(null, signs, kept);
            if (negative)
            {
                result = UnaryOperatorExpression.Negate(result);
                result.Simplify();
                result = result.Reduce();
            }
            SetSingle(result);
        }
    }
}
