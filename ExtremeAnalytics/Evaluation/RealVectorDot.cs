using Analytics;
using Analytics.Operators;

using Extreme.Mathematics;

namespace ExtremeAnalytics.Evaluation
{
    /// 
    /// This class represents the dot product of two real vectors.
    /// 
    public class RealVectorDot : GenericDotOperator<BaseArray<Vector<double>>, BaseArray<Vector<double>>, double>
    {
        /// <summary>
        /// Returns a plain double, not an array, so the result of a dot product is a scalar.
        /// </summary>
        protected override double TypedOperation(BaseArray<Vector<double>> operand1, BaseArray<Vector<double>> operand2)
        {
            // Both operands' vectors go straight to the library product, which pairs their
            // elements by position.
            return Vector.DotProduct(operand1.Data, operand2.Data);
        }
    }
}
