/*
 * Three typed complex operators built on generic bases that take the operand and result types as
 * type arguments, so each subclass only supplies TypedOperation: a square root, a tolerance-based
 * equality test, and a dot product of two wrapped complex vectors.
 */
using Analytics;
using Analytics.Operators;
using Extreme.Mathematics;

namespace ExtremeAnalytics.Evaluation
{
    /// <summary>
    /// Complex square root operator.
    /// </summary>
    public class ComplexSquareRoot : GenericSquareRootOperator<Complex<double>, Complex<double>>
    {
        #region Protected methods

        protected override Complex<double> TypedOperation(Complex<double> operand)
        {
            return Complex<double>.Sqrt(operand);
        }
        #endregion
    }

    /// <summary>
    /// Generic complex equality operator with double precision.
    /// </summary>
    public class ComplexApproximatelyOperator : GenericApproximatelyOperator<Complex<double>, Complex<double>>
    {
        #region Protected methods
        
        protected override bool TypedOperation(Complex<double> operand1, Complex<double> operand2)
        {
            // The test is inclusive: operands that differ by 3+4i are 5 apart, so they count as
            // equal only when the precision constant is 5 or more.
            return Complex<double>.Abs(operand1 - operand2) <= Constants.RealEqualityPrecision;
        }
        #endregion
    }

    /// <summary>
    /// Operator encapsulating the Dot product of two complex vectors.
    /// </summary>
    public class ComplexVectorDot : GenericDotOperator<BaseArray<Vector<Complex<double>>>, BaseArray<Vector<Complex<double>>>, Complex<double>>
    {
        #region Protected methods

        protected override Complex<double> TypedOperation(BaseArray<Vector<Complex<double>>> operand1, BaseArray<Vector<Complex<double>>> operand2)
        {
            // The dot product works on the Data vector inside each wrapper, not on the wrappers
            // themselves.
            return Vector.DotProduct(operand1.Data, operand2.Data);
        }
        #endregion
    }
}
