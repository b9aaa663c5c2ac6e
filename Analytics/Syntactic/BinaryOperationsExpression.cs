/*
 * A chain of operands joined by binary operators of one precedence, evaluated left to right,
 * such as a-b+c. Its text puts an operand in brackets where the operand binds more loosely than
 * the chain; simplification may leave a single operand, which the chain then stands for.
 */
using System;
using System.Collections.Generic;
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
    public abstract class BinaryOperationsExpression : StructuredExpression
    {
        protected List<string> operators;
        protected List<BaseExpression> operands;

        protected abstract BinaryOperationType GetBinaryType();

        /// <summary>
        /// The precedence of the chain's operators.
        /// </summary>
        protected virtual int GetPrecedence()
        {
            return Utilities.GetOperatorPrecedence(GetOperatorType(0));
        }

        public BinaryOperationsExpression(string aValue, List<string> theOperators, List<BaseExpression> theOperands)
            : base(aValue)
        {
            operators = theOperators ?? new List<string>();
            operands = theOperands;
        }

        public BinaryOperationType BinaryType
        {
            get { return GetBinaryType(); }
        }

        internal List<BaseExpression> Operands
        {
            get { return operands; }
        }

        internal OperatorType GetOperatorType(int i)
        {
            return i < operators.Count ? Utilities.FindOperatorType(operators[i], OperatorPosition.Infix) : OperatorType.Unknown;
        }

        /// <summary>
        /// The kind of operation an operator type belongs to.
        /// </summary>
        internal static BinaryOperationType BinaryTypeOf(OperatorType t)
        {
            switch (t)
            {
                case OperatorType.And: case OperatorType.Or: return BinaryOperationType.Logical;
                case OperatorType.Add: case OperatorType.Subtract: return BinaryOperationType.Sum;
                case OperatorType.Multiply: case OperatorType.Divide: case OperatorType.Dot: return BinaryOperationType.Product;
                case OperatorType.Power: return BinaryOperationType.Power;
            }
            if (t >= OperatorType.Identically && t <= OperatorType.Lessorequal) return BinaryOperationType.Relational;
            if (t >= OperatorType.Leftarrow && t <= OperatorType.Updownarrow) return BinaryOperationType.Arrow;
            return BinaryOperationType.Unknown;
        }

        /// <summary>
        /// Joins the operands with the same sign.
        /// </summary>
        public static BaseExpression MakeBinary(List<BaseExpression> theOperands, string sign)
        {
            List<string> signs = new List<string>();
            for (int i = 1; i < theOperands.Count; i++) signs.Add(sign);
            BinaryOperationType t = BinaryTypeOf(Utilities.FindOperatorType(sign, OperatorPosition.Infix));
            return CreateBinaryExpression(null, t, signs, theOperands);
        }

        protected override int ReplaceInside(string vName, BaseExpression expr)
        {
            return ReplaceInList(operands, vName, expr);
        }

        protected void SimplifyOperands()
        {
            SimplifyList(operands, true);
        }

        /// <summary>
        /// Keeps the one expression the chain has simplified to.
        /// </summary>
        protected void SetSingle(BaseExpression single)
        {
            operands = new List<BaseExpression>() { single };
            operators = new List<string>();
        }

        protected internal override BaseExpression Reduce()
        {
            return operands.Count == 1 ? operands[0].Reduce() : this;
        }

        protected internal override int GetOperandPrecedence()
        {
            return operands.Count == 1 ? operands[0].GetOperandPrecedence() : GetPrecedence();
        }

        public override string Reconstruct()
        {
            if (operands.Count == 1) return operands[0].Reconstruct();
            int p = GetPrecedence();
            // The power groups to the right, every other chain to the left.
            bool right = GetBinaryType() == BinaryOperationType.Power;
            List<bool> bracketed = new List<bool>();
            for (int i = 0; i < operands.Count; i++)
            {
                int q = operands[i].GetOperandPrecedence();
                bracketed.Add((i == 0) == right ? q <= p : q < p);
            }
            return Builder.BuildBinaryOperations(GetReconstructed(operands), operators, bracketed);
        }

        public override bool IsConstant()
        {
            return IsConstantList(operands);
        }

        public override bool DependsOn(string vName)
        {
            return IsDependant(operands, vName);
        }

        /// <summary>
        /// Only a chain that is free of the variable has a derivative here: zero.
        /// </summary>
        public override BaseExpression Derivative(DerivativeContext context, string vName)
        {
            if (!DependsOn(vName)) return LiteralExpression.Zero;
            throw new OperationsDerivativeException(BinaryType);
        }

        public override void Simplify()
        {
            SimplifyOperands();
        }

        public override string ToString()
        {
            return "Binary Operations (" + BinaryType.ToString() + "): " + String.Join(" ", operators);
        }

        public override string Print(int level)
        {
            return new string(' ', level * 2) + ToString() + PrintList("Operands", operands, level);
        }
    }

    /// <summary>
    /// Logical operations: and, or.
    /// </summary>
    public class LogicalExpression : BinaryOperationsExpression
    {
        protected override BinaryOperationType GetBinaryType()
        {
            return BinaryOperationType.Logical;
        }

        public LogicalExpression(string aValue, List<string> theOperators, List<BaseExpression> theOperands)
            : base(aValue, theOperators, theOperands)
        { }
    }

    /// <summary>
    /// Relational operations: comparisons.
    /// </summary>
    public class RelationalExpression : BinaryOperationsExpression
    {
        protected override BinaryOperationType GetBinaryType()
        {
            return BinaryOperationType.Relational;
        }

        public RelationalExpression(string aValue, List<string> theOperators, List<BaseExpression> theOperands)
            : base(aValue, theOperators, theOperands)
        { }
    }
}
