/*
 * Conjugate operator for complex operands, bound to the tilde operator. The declared operand and
 * return types are both complex, and Operation unboxes the operand as Complex<double> and returns
 * its conjugate, so 3+4i becomes 3-4i.
 */
using System;
using Analytics;
using Analytics.Operators;
using Extreme.Mathematics;

namespace ExtremeAnalytics.Evaluation
{
    /// <summary>
    /// Complex conjugate operator.
    /// </summary>
    public class ComplexConjugate : TildeOperator
    {
        #region Protected methods
        
        protected override Type GetOperandType()
        {
            return Types.ComplexType;
        }

        protected override object Operation(object operand)
        {
            return Complex<double>.Conjugate((Complex<double>)operand);
        }

        protected override Type GetReturnType()
        {
            return Types.ComplexType;
        }
        #endregion
    }
}
