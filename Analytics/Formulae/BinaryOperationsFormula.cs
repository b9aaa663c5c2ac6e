/*
 * Evaluates a chain of binary operators strictly left to right: operands a, b, c with operators +
 * and * give (a + b) * c, because each step feeds the running result in as the first operand. The
 * constructor checks the chain's types once and prebuilds the delegates and value buffers.
 * Calculate then only evaluates the operands and folds them.
 */
using System;
using Analytics.Operators;

namespace Analytics.Formulae
{
    public class BinaryOperationsFormula : StructuredFormula
    {
        // exe steps
        protected OperationMethod[] operations;

        // settings
        protected Formula[] operands;

        // runtime
        protected object[] operandValues, operatorOperands;

        // auxa
        protected int operationcount;

        public int OperationCount
        {
            get { return operationcount; }
        }

        public BinaryOperationsFormula(
            BinaryOperator[] ops,
            Formula[] opnds
        )
        {
            // exceptions
            if (opnds == null)
            {
                throw new NULLArgumentException("Binary Operations Formula", "Operands");
            }

            int opdlen = Utilities.SafeArrayLength(opnds);
            int oprlen = Utilities.SafeArrayLength(ops);

            // Exactly one more operand than operators is required, which also ensures opnds[0]
            // exists below; with zero operators the formula is just one operand.
            if (oprlen + 1 != opdlen)
            {
                throw new OperandCountException(oprlen + 1, opdlen);
            }

            Type t = opnds[0].ResultType;
            // t tracks the type of the running result: each operator's first operand must accept
            // t, its second must accept the next operand, and its return type becomes the new t.
            for (int i = 0; i < oprlen; i++)
            {
                Type u = opnds[i + 1].ResultType;

                if (!Utilities.TypeCompatible(ops[i].Operand1Type, t))
                {
                    throw new ArgumentTypeException(ops[i].Operand1Type, t);
                }

                if (!Utilities.TypeCompatible(ops[i].Operand2Type, u))
                {
                    throw new ArgumentTypeException(ops[i].Operand2Type, u);
                }

                t = ops[i].ReturnType;
            }

            // output type
            if (oprlen > 0)
            {
                resultType = ops[oprlen - 1].ReturnType;
            }
            else
            {
                resultType = opnds[0].ResultType;
            }

            // exec steps
            if (oprlen > 0)
            {
                operations = new OperationMethod[ops.Length];
                for (int i = 0; i < ops.Length; i++)
                {
                    operations[i] = new OperationMethod(ops[i].Calculate);
                }
            }

            // auxa
            operationcount = oprlen;

            operands = opnds;

            // exec 1
            operandValues = new object[opnds.Length];

            // exec-tmp
            if (oprlen > 0)
            {
                // One two-slot buffer is reused for every step and every call. With no operators,
                // this buffer and operations stay null, and Calculate never touches them because
                // its loop runs zero times.
                operatorOperands = new object[2];
            }
        }

        public override object Calculate()
        {
            // exec parent structures

            CalculateArray(operationcount + 1, operands, ref operandValues);

            object result = operandValues[0];
            for (int i = 0; i < operationcount; i++)
            {
                operatorOperands[0] = result;
                operatorOperands[1] = operandValues[i + 1];

                result = operations[i].Invoke(operatorOperands);
            }

            return result;
        }
    }
}
