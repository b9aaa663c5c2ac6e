/*
 * Fills a given operation set with the complex-number operators used when evaluating expressions.
 * Register first adds a group of operator classes by type, then attaches lambdas for complex
 * vectors and complex matrices to operator kinds such as Add, Subtract, Multiply, Divide and
 * Power. Each vector lambda is paired with Operations.CreateComplexVector and each matrix lambda
 * with Operations.CreateComplexMatrix as its result factory. The Binary1Scalar and Binary2Scalar
 * forms differ in which operand is the scalar, the first or the second. Real scalars are cast to
 * Complex<double> inside the lambdas, so a double operand goes through the library's complex
 * arithmetic.
 */
using ExtremeAnalytics.Evaluation;
using Analytics;
using Extreme.Mathematics;

namespace ExtremeAnalytics.Evaluation {
    using ComplexVector = Extreme.Mathematics.Vector<Extreme.Mathematics.Complex<double>>;
    using ComplexMatrix = Extreme.Mathematics.Matrix<Extreme.Mathematics.Complex<double>>;
    /// <summary>
    /// Registers the operators for evaluating expressions of complex numbers.
    /// </summary>
    public class ComplexOperatorRegistrator : Registrator {
        /// <summary>
        /// Registers the operators.
        /// </summary>
        /// <param name="target">Operator set in which to register the operators.</param>
        public override void Register(OperationSet target) {
            // Register classes
            RegisterOperator(typeof(ComplexPower), target);
            // The operator classes are registered by type through the base class's
            // RegisterOperator, into the same target set that receives the lambdas below.
            RegisterOperator(typeof(ComplexConjugate), target);
            RegisterOperator(typeof(ComplexSquareRoot), target);
            RegisterOperator(typeof(ComplexAbsolute), target);
            RegisterOperator(typeof(ComplexRealPower), target);
            RegisterOperator(typeof(RealComplexPower), target);
            RegisterOperator(typeof(ComplexApproximatelyOperator), target);

            // Register vector operations.
            RegisterUnary(OperatorType.Minus, (ComplexVector x) => -x, Operations.CreateComplexVector, target);
            // Negation, square root and absolute value of a complex vector are unary
            // registrations, each passing CreateComplexVector as the factory for its result.
            RegisterUnary(OperatorType.SquareRoot, (ComplexVector x) => Vector.Sqrt(x), Operations.CreateComplexVector, target);
            RegisterUnary(OperatorType.Absolute, (ComplexVector x) => Vector.Abs(x), Operations.CreateComplexVector, target);

            RegisterBinary(OperatorType.Add, (ComplexVector x, ComplexVector y) => x + y, Operations.CreateComplexVector, target);
            // Binary1Scalar places the scalar as the left operand: with x = 2+0i and y = (1+i, 3)
            // the lambda returns (3+i, 5).
            RegisterBinary1Scalar(OperatorType.Add, (Complex<double> x, ComplexVector y) => x + y, Operations.CreateComplexVector, target);
            RegisterBinary2Scalar(OperatorType.Add, (ComplexVector x, Complex<double> y) => x + y, Operations.CreateComplexVector, target);
            // A double on the left is cast to Complex<double> first, so 2 + (1+i, 3) yields the
            // same (3+i, 5) as the complex-scalar form; double and complex scalars are registered
            // separately for each position.
            RegisterBinary1Scalar(OperatorType.Add, (double x, ComplexVector y) => (Complex<double>)x + y, Operations.CreateComplexVector, target);
            RegisterBinary2Scalar(OperatorType.Add, (ComplexVector x, double y) => x + (Complex<double>)y, Operations.CreateComplexVector, target);

            // Subtraction keeps operand order: the Binary1Scalar form with 1 and (1+i, 3) gives
            // (-i, -2), while the Binary2Scalar form with (1+i, 3) and 1 gives (i, 2).
            RegisterBinary(OperatorType.Subtract, (ComplexVector x, ComplexVector y) => x - y, Operations.CreateComplexVector, target);
            RegisterBinary1Scalar(OperatorType.Subtract, (Complex<double> x, ComplexVector y) => x - y, Operations.CreateComplexVector, target);
            RegisterBinary2Scalar(OperatorType.Subtract, (ComplexVector x, Complex<double> y) => x - y, Operations.CreateComplexVector, target);
            RegisterBinary1Scalar(OperatorType.Subtract, (double x, ComplexVector y) => (Complex<double>)x - y, Operations.CreateComplexVector, target);
            RegisterBinary2Scalar(OperatorType.Subtract, (ComplexVector x, double y) => x - (Complex<double>)y, Operations.CreateComplexVector, target);

            // Only scalar-vector products are registered here, with the scalar on either side,
            // either complex or a cast double.
            RegisterBinary1Scalar(OperatorType.Multiply, (Complex<double> x, ComplexVector y) => x * y, Operations.CreateComplexVector, target);
            RegisterBinary2Scalar(OperatorType.Multiply, (ComplexVector x, Complex<double> y) => x * y, Operations.CreateComplexVector, target);
            RegisterBinary1Scalar(OperatorType.Multiply, (double x, ComplexVector y) => (Complex<double>)x * y, Operations.CreateComplexVector, target);
            RegisterBinary2Scalar(OperatorType.Multiply, (ComplexVector x, double y) => x * (Complex<double>)y, Operations.CreateComplexVector, target);

            // Division is registered for a vector over a real scalar only; the double is cast, so
            // (2+2i, 4) divided by 2 gives (1+i, 2).
            RegisterBinary2Scalar(OperatorType.Divide, (ComplexVector x, double y) => x / (Complex<double>)y, Operations.CreateComplexVector, target);

            // With two vectors, ElementwisePow raises each element of x to the matching element of
            // y.
            RegisterBinary(OperatorType.Power, (ComplexVector x, ComplexVector y) => Vector.ElementwisePow(x, y), Operations.CreateComplexVector, target);
            RegisterBinary2Scalar(OperatorType.Power, (ComplexVector x, Complex<double> y) => Vector.ElementwisePow(x, y), Operations.CreateComplexVector, target);
            // A real exponent is cast to Complex<double> first, so (i, -1) raised to 2 gives (-1,
            // 1) element by element.
            RegisterBinary2Scalar(OperatorType.Power, (ComplexVector x, double y) => Vector.ElementwisePow(x, (Complex<double>)y), Operations.CreateComplexVector, target);

            // Register other operators and methods.
            RegisterOperator(typeof(ComplexVectorDot), target);

            // Register matrix operations.
            RegisterUnary(OperatorType.Minus, (ComplexMatrix x) => -x, Operations.CreateComplexMatrix, target);
            // The matrix group repeats the vector layout, with CreateComplexMatrix as the result
            // factory for every lambda.
            RegisterUnary(OperatorType.SquareRoot, (ComplexMatrix x) => Matrix.Sqrt(x), Operations.CreateComplexMatrix, target);
            RegisterUnary(OperatorType.Absolute, (ComplexMatrix x) => Matrix.Abs(x), Operations.CreateComplexMatrix, target);

            // Matrix addition mirrors the vector forms, including the cast of a double scalar on
            // either side.
            RegisterBinary(OperatorType.Add, (ComplexMatrix x, ComplexMatrix y) => x + y, Operations.CreateComplexMatrix, target);
            RegisterBinary1Scalar(OperatorType.Add, (Complex<double> x, ComplexMatrix y) => x + y, Operations.CreateComplexMatrix, target);
            RegisterBinary2Scalar(OperatorType.Add, (ComplexMatrix x, Complex<double> y) => x + y, Operations.CreateComplexMatrix, target);
            RegisterBinary1Scalar(OperatorType.Add, (double x, ComplexMatrix y) => (Complex<double>)x + y, Operations.CreateComplexMatrix, target);
            RegisterBinary2Scalar(OperatorType.Add, (ComplexMatrix x, double y) => x + (Complex<double>)y, Operations.CreateComplexMatrix, target);

            // Matrix subtraction keeps operand order exactly as the vector forms do, so a left
            // scalar gives scalar minus each entry.
            RegisterBinary(OperatorType.Subtract, (ComplexMatrix x, ComplexMatrix y) => x - y, Operations.CreateComplexMatrix, target);
            RegisterBinary1Scalar(OperatorType.Subtract, (Complex<double> x, ComplexMatrix y) => x - y, Operations.CreateComplexMatrix, target);
            RegisterBinary2Scalar(OperatorType.Subtract, (ComplexMatrix x, Complex<double> y) => x - y, Operations.CreateComplexMatrix, target);
            RegisterBinary1Scalar(OperatorType.Subtract, (double x, ComplexMatrix y) => (Complex<double>)x - y, Operations.CreateComplexMatrix, target);
            RegisterBinary2Scalar(OperatorType.Subtract, (ComplexMatrix x, double y) => x - (Complex<double>)y, Operations.CreateComplexMatrix, target);

            // Unlike the vector group, a matrix-matrix Multiply is registered; it uses the
            // library's * operator rather than an elementwise call such as the one Power uses
            // below.
            RegisterBinary(OperatorType.Multiply, (ComplexMatrix x, ComplexMatrix y) => x * y, Operations.CreateComplexMatrix, target);
            RegisterBinary1Scalar(OperatorType.Multiply, (Complex<double> x, ComplexMatrix y) => x * y, Operations.CreateComplexMatrix, target);
            RegisterBinary2Scalar(OperatorType.Multiply, (ComplexMatrix x, Complex<double> y) => x * y, Operations.CreateComplexMatrix, target);
            RegisterBinary1Scalar(OperatorType.Multiply, (double x, ComplexMatrix y) => (Complex<double>)x * y, Operations.CreateComplexMatrix, target);
            RegisterBinary2Scalar(OperatorType.Multiply, (ComplexMatrix x, double y) => x * (Complex<double>)y, Operations.CreateComplexMatrix, target);

            // As with vectors, the only division registered is by a real scalar on the right, cast
            // to Complex<double> before dividing.
            RegisterBinary2Scalar(OperatorType.Divide, (ComplexMatrix x, double y) => x / (Complex<double>)y, Operations.CreateComplexMatrix, target);

            // Matrix powers are elementwise: each entry of x is raised to the matching entry of y,
            // or to the single scalar exponent in the two forms that follow.
            RegisterBinary(OperatorType.Power, (ComplexMatrix x, ComplexMatrix y) => Matrix.ElementwisePow(x, y), Operations.CreateComplexMatrix, target);
            RegisterBinary2Scalar(OperatorType.Power, (ComplexMatrix x, Complex<double> y) => Matrix.ElementwisePow(x, y), Operations.CreateComplexMatrix, target);
            RegisterBinary2Scalar(OperatorType.Power, (ComplexMatrix x, double y) => Matrix.ElementwisePow(x, (Complex<double>)y), Operations.CreateComplexMatrix, target);
        }
    }
}
