/*
 * Power operator for a real base raised to a complex exponent, giving a complex result. The real
 * base is converted to Complex<double> so that Complex<double>.Pow takes both operands as complex.
 */
using System;
using Analytics;
using Analytics.Operators;
using Extreme.Mathematics;

namespace ExtremeAnalytics.Evaluation
{
    /// <summary>
    /// Real complex power operator.
    /// </summary>
    public class RealComplexPower : PowerOperator
    {
        #region Protected methods
        
        protected override Type GetOperand1Type()
        {
            return Types.RealType;
        }
        
        protected override Type GetOperand2Type()
        {
            return Types.ComplexType;
        }

        protected override object Operation(object operand1, object operand2)
        {
            // The base is unboxed as double first and then converted. Casting the boxed double
            // straight to Complex<double> would unbox to the wrong type and throw
            // InvalidCastException.
            return Complex<double>.Pow((Complex<double>)(double)operand1, (Complex<double>)operand2);
        }

        protected override Type GetReturnType()
        {
            return Types.ComplexType;
        }
        #endregion
    }
}
