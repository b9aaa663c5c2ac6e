/*
 * Power operator for a complex base raised to a real exponent, giving a complex result. It
 * declares the second operand as real and passes it to Complex<double>.Pow as a double.
 */
using System;
using Analytics;
using Analytics.Operators;
using Extreme.Mathematics;

namespace ExtremeAnalytics.Evaluation
{
    /// <summary>
    /// Complex-real power operator.
    /// </summary>
    public class ComplexRealPower : PowerOperator
    {
        #region Protected methods
        
        protected override Type GetOperand1Type()
        {
            return Types.ComplexType;
        }
        
        protected override Type GetOperand2Type()
        {
            return Types.RealType;
        }

        protected override object Operation(object operand1, object operand2)
        {
            // Unboxing with (double) needs a boxed double exactly; a boxed int exponent would
            // throw InvalidCastException here.
            return Complex<double>.Pow((Complex<double>)operand1, (double)operand2);
        }

        protected override Type GetReturnType()
        {
            return Types.ComplexType;
        }
        #endregion
    }
}
