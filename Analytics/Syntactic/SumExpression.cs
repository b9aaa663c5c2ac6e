/*
 * Sums and differences. Simplification takes in the terms of inner sums and negations, adds up
 * the numbers into one term in the place of the first and drops it when it is zero.
 */
using System;
using System.Collections.Generic;
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
    public class SumExpression : BinaryOperationsExpression
    {
        /// <summary>
        /// The sign strings are looked up once and compared against the entries of operators, where
        /// operators[i - 1] is the sign written before operands[i].
        /// </summary>
        private static readonly string plus = OperatorType.Add.GetOperatorSign(), minus = OperatorType.Subtract.GetOperatorSign();

        protected override BinaryOperationType GetBinaryType()
        {
            return BinaryOperationType.Sum;
        }

        public SumExpression(string aValue, List<string> theOperators, List<BaseExpression> theOperands)
            : base(aValue, theOperators, theOperands)
        { }

        public static BaseExpression MakeSum(BaseExpression a, BaseExpression b)
        {
            return new SumExpression(null, new List<string>() { plus }, new List<BaseExpression>() { a, b });
        }

        public static BaseExpression MakeDifference(BaseExpression a, BaseExpression b)
        {
            return new SumExpression(null, new List<string>() { minus }, new List<BaseExpression>() { a, b });
        }

        /// <summary>
        /// The sum of the terms' derivatives, with the same signs.
        /// </summary>
        public override BaseExpression Derivative(DerivativeContext context, string vName)
        {
            // A sum with one operand has no operator, so the derivative is just that operand's
            // derivative.
            if (operands.Count == 1) return operands[0].Derivative(context, vName);
            if (!DependsOn(vName)) return LiteralExpression.Zero;
            List<BaseExpression> derivatives = new List<BaseExpression>();
            for (int i = 0; i < operands.Count; i++)
            {
                derivatives.Add(operands[i].Derivative(context, vName));
            }
            // Each term keeps its sign, since (a - b)' = a' - b'; the operator list is copied so
            // the new sum does not share it with this one.
            return new SumExpression(null, new List<string>(operators), derivatives);
        }

        /// <summary>
        /// Flattens a term into terms and signs, recursing into nested sums and negations; negative
        /// is the sign inherited from outside. For a - (b - c), the inner sum arrives negative, so
        /// b gets true ^ false = negative and c gets true ^ true = positive.
        /// </summary>
        private static void AddTerm(BaseExpression term, bool negative, List<BaseExpression> terms, List<bool> signs)
        {
            SumExpression sum = term as SumExpression;
            UnaryOperatorExpression unary = term as UnaryOperatorExpression;
            if (sum != null)
            {
                for (int i = 0; i < sum.operands.Count; i++)
                {
                    AddTerm(sum.operands[i], negative ^ (i > 0 && sum.operators[i - 1] == minus), terms, signs);
                }
            }
            else if (unary != null && unary.Type == OperatorType.Minus)
            {
                AddTerm(unary.Operand, !negative, terms, signs);
            }
            else
            {
                terms.Add(term);
                signs.Add(negative);
            }
        }

        public override void Simplify()
        {
            SimplifyOperands();
            List<BaseExpression> terms = new List<BaseExpression>();
            List<bool> negative = new List<bool>();
            for (int i = 0; i < operands.Count; i++)
            {
                // The first operand has no sign before it and so starts positive.
                AddTerm(operands[i], i > 0 && operators[i - 1] == minus, terms, negative);
            }

            List<BaseExpression> kept = new List<BaseExpression>();
            List<bool> keptNegative = new List<bool>();
            double constant = 0, x;
            // The index in kept where the first number was met; the combined number is put back
            // there.
            int at = -1;
            for (int i = 0; i < terms.Count; i++)
            {
                if (LiteralExpression.IsNumber(terms[i], out x))
                {
                    constant += negative[i] ? -x : x;
                    if (at < 0) at = kept.Count;
                }
                else
                {
                    kept.Add(terms[i]);
                    keptNegative.Add(negative[i]);
                }
            }
            // A zero literal is still inserted when no other term is left, so kept is never empty.
            // For 1 - 1, constant is 0 and kept is empty, and the sum becomes 0.
            if (constant != 0 || kept.Count == 0)
            {
                // The literal holds the magnitude and the sign goes into keptNegative. For 2 + x -
                // 5, constant is -3 and at is 0, giving a negative 3 ahead of x.
                kept.Insert(Math.Max(at, 0), LiteralExpression.MakeLiteral(Math.Abs(constant)));
                keptNegative.Insert(Math.Max(at, 0), constant < 0);
            }

            BaseExpression first = kept[0];
            // The first term has no operator before it, so its minus sign becomes a negation,
            // which simplification folds into a number or cancels against an inner negation.
            if (keptNegative[0])
            {
                first = UnaryOperatorExpression.Negate(first);
                first.Simplify();
                first = first.Reduce();
            }
            // With a single term there are no operators left, so the sum hands over to SetSingle.
            if (kept.Count == 1)
            {
                SetSingle(first);
                return;
            }
            kept[0] = first;
            operators = new List<string>();
            // Operators are rebuilt from the signs of the remaining terms, one fewer than kept.
            for (int i = 1; i < kept.Count; i++)
            {
                operators.Add(keptNegative[i] ? minus : plus);
            }
            operands = kept;
        }
    }
}
