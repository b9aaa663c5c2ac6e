/*
 * Wraps one unary operator around one operand formula. At construction it checks that the operator
 * accepts the operand's result type, and it takes the operator's return type as its own.
 */
using Analytics.Operators;

namespace Analytics.Formulae
{
    public class UnaryOperationFormula : StructuredFormula
    {
        protected OperationMethod operation;
        protected Formula operand;
        protected object[] operandValue;

        public UnaryOperationFormula(
            UnaryOperator op,
            Formula opnd
        )
        {
            if (op == null)
            {
                throw new NULLArgumentException("Unary Operation Formula", "Operator");
            }
            if (opnd == null)
            {
                throw new NULLArgumentException("Unary Operation Formula", "Operand");
            }

            if (!Utilities.TypeCompatible(op.OperandType, opnd.ResultType))
            {
                throw new ArgumentTypeException(op.OperandType, opnd.ResultType);
            }

            resultType = op.ReturnType;
            operation = new OperationMethod(op.Calculate);
            operand = opnd;
            // A one-slot buffer reused by every Calculate; each call re-evaluates the operand
            // before invoking the operator.
            operandValue = new object[1];
        }

        public override object Calculate()
        {
            operandValue[0] = operand.Calculate();

            return operation.Invoke(operandValue);
        }
    }
}
