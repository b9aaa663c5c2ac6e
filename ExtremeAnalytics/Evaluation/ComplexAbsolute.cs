/*
 * Absolute-value operator for complex operands. It declares a complex operand and a real result,
 * and Operation unboxes the operand as Complex<double> and returns its modulus, so 3+4i gives 5.
 */
using System;
using Analytics;
using Analytics.Operators;
using Extreme.Mathematics;

namespace ExtremeAnalytics.Evaluation
{
    /// <summary>
    /// Complex absolute operator.
    /// </summary>
    public class ComplexAbsolute : AbsoluteOperator
    {
        #region Protected methods

        protected override Type GetOperandType()
        {
            return Types.ComplexType;
        }
        
        protected override object Operation(object operand)
        {
            return Complex<double>.Abs((Complex<double>)operand);
        }

        protected override Type GetReturnType()
        {
            return Types.RealType;
        }
        #endregion
    }
}
