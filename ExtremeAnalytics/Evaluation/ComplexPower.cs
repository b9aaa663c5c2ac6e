/*
 * Power operator for a complex base and a complex exponent. Both declared operand types and the
 * return type are complex, and Operation unboxes each operand as Complex<double> before calling
 * Complex<double>.Pow.
 */
using System;
using Analytics;
using Analytics.Operators;
using Extreme.Mathematics;

namespace ExtremeAnalytics.Evaluation
{
    /// <summary>
    /// Complex power operator.
    /// </summary>
    public class ComplexPower : PowerOperator
    {
        #region Protected methods
        
        protected override Type GetOperand1Type()
        {
            return Types.ComplexType;
        }
        
        protected override Type GetOperand2Type()
        {
            return Types.ComplexType;
        }

        protected override object Operation(object operand1, object operand2)
        {
            return Complex<double>.Pow((Complex<double>)operand1, (Complex<double>)operand2);
        }

        protected override Type GetReturnType()
        {
            return Types.ComplexType;
        }
        #endregion
    }
}
