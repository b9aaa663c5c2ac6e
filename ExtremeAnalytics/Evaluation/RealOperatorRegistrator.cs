/*
 * Registers real-valued vector and matrix operators with an OperationSet. Register goes through a
 * fixed list of unary and binary operations; the first time it runs, it stores each private static
 * method in a static delegate field. It then passes that delegate, with a result factory from
 * Operations, to RegisterUnary, RegisterBinary, RegisterBinary1Scalar or RegisterBinary2Scalar.
 * Every vector entry uses CreateRealVector and every matrix entry uses CreateRealMatrix. The
 * vector dot product is the one entry registered by operator type. Each private method hands its
 * operands to a single operator or static helper of the math library.
 */
using Analytics;
using Extreme.Mathematics;

namespace ExtremeAnalytics.Evaluation
{
    /// <summary>
    /// Registrator that arranges external 
    /// registration of real operators (ExtremeAnalytics).
    /// </summary>
    public class RealOperatorRegistrator : Registrator
    {
        /// <summary>
        /// Cached delegates, one per registered operation. They are static, so once set they are
        /// shared by every instance and every later Register call, and each target receives the
        /// same delegate object for a given operation.
        /// </summary>
        private static Unary<Vector<double>, Vector<double>> vectorNegative;
        private static Unary<Vector<double>, Vector<double>> vectorSquareRoot;
        private static Unary<Vector<double>, Vector<double>> vectorAbsolute;
        private static Binary<Vector<double>, Vector<double>, Vector<double>> vectorAddition;
        private static Binary<double, Vector<double>, Vector<double>> scalarVectorAddition;
        private static Binary<Vector<double>, double, Vector<double>> vectorScalarAddition;
        private static Binary<Vector<double>, Vector<double>, Vector<double>> vectorSubtraction;
        private static Binary<double, Vector<double>, Vector<double>> scalarVectorSubtraction;
        private static Binary<Vector<double>, double, Vector<double>> vectorScalarSubtraction;
        private static Binary<double, Vector<double>, Vector<double>> scalarVectorMultiplication;
        private static Binary<Vector<double>, double, Vector<double>> vectorScalarMultiplication;
        private static Binary<Vector<double>, double, Vector<double>> vectorScalarDivision;
        private static Binary<Vector<double>, Vector<double>, Vector<double>> vectorElementwisePower;
        private static Binary<Vector<double>, double, Vector<double>> vectorScalarPower;
        /// <summary>
        /// Matrix counterparts of the vector fields above, plus a matrix-matrix Multiply delegate
        /// that the vector side lacks.
        /// </summary>
        private static Unary<Matrix<double>, Matrix<double>> matrixNegative;
        private static Unary<Matrix<double>, Matrix<double>> matrixSquareRoot;
        private static Unary<Matrix<double>, Matrix<double>> matrixAbsolute;
        private static Binary<Matrix<double>, Matrix<double>, Matrix<double>> matrixAddition;
        private static Binary<double, Matrix<double>, Matrix<double>> scalarMatrixAddition;
        private static Binary<Matrix<double>, double, Matrix<double>> matrixScalarAddition;
        private static Binary<Matrix<double>, Matrix<double>, Matrix<double>> matrixSubtraction;
        private static Binary<double, Matrix<double>, Matrix<double>> scalarMatrixSubtraction;
        private static Binary<Matrix<double>, double, Matrix<double>> matrixScalarSubtraction;
        private static Binary<Matrix<double>, Matrix<double>, Matrix<double>> matrixMultiplication;
        private static Binary<double, Matrix<double>, Matrix<double>> scalarMatrixMultiplication;
        private static Binary<Matrix<double>, double, Matrix<double>> matrixScalarMultiplication;
        private static Binary<Matrix<double>, double, Matrix<double>> matrixScalarDivision;
        private static Binary<Matrix<double>, Matrix<double>, Matrix<double>> matrixElementwisePower;
        private static Binary<Matrix<double>, double, Matrix<double>> matrixScalarPower;

        /// <summary>
        /// Can be called for several targets: the null checks fill each field only on the first
        /// call, while every call registers the full set again on the target passed in.
        /// </summary>
        public override void Register(OperationSet target)
        {
            // Each check-and-assign pair must come before its registration call, because the
            // Register helpers receive the field's current value; without the assignment they
            // would get null.
            if (vectorNegative == null)
                vectorNegative = Negative;
            // Unary entries take input and result type arguments; here a vector goes in and a
            // vector comes out, and CreateRealVector is the factory passed for the result.
            RegisterUnary<Vector<double>, Vector<double>>(OperatorType.Minus, vectorNegative, Operations.CreateRealVector, target);
            if (vectorSquareRoot == null)
                vectorSquareRoot = VectorSquareRoot;
            RegisterUnary<Vector<double>, Vector<double>>(OperatorType.SquareRoot, vectorSquareRoot, Operations.CreateRealVector, target);
            if (vectorAbsolute == null)
                vectorAbsolute = VectorAbsolute;
            RegisterUnary<Vector<double>, Vector<double>>(OperatorType.Absolute, vectorAbsolute, Operations.CreateRealVector, target);
            if (vectorAddition == null)
                vectorAddition = Addition;
            // The three Add registrations differ only in which operand is scalar: both vectors,
            // scalar first through RegisterBinary1Scalar, or scalar second through
            // RegisterBinary2Scalar.
            RegisterBinary<Vector<double>, Vector<double>, Vector<double>>(OperatorType.Add, vectorAddition, Operations.CreateRealVector, target);
            if (scalarVectorAddition == null)
                scalarVectorAddition = ScalarVectorAddition;
            RegisterBinary1Scalar<double, Vector<double>, Vector<double>>(OperatorType.Add, scalarVectorAddition, Operations.CreateRealVector, target);
            if (vectorScalarAddition == null)
                vectorScalarAddition = VectorScalarAddition;
            RegisterBinary2Scalar<Vector<double>, double, Vector<double>>(OperatorType.Add, vectorScalarAddition, Operations.CreateRealVector, target);
            if (vectorSubtraction == null)
                vectorSubtraction = Subtraction;
            // Subtraction follows the same three-way pattern as Add: the scalar-first entry
            // computes scalar minus vector, and the scalar-second entry computes vector minus
            // scalar.
            RegisterBinary<Vector<double>, Vector<double>, Vector<double>>(OperatorType.Subtract, vectorSubtraction, Operations.CreateRealVector, target);
            if (scalarVectorSubtraction == null)
                scalarVectorSubtraction = ScalarVectorSubtraction;
            RegisterBinary1Scalar<double, Vector<double>, Vector<double>>(OperatorType.Subtract, scalarVectorSubtraction, Operations.CreateRealVector, target);
            if (vectorScalarSubtraction == null)
                vectorScalarSubtraction = VectorScalarSubtraction;
            RegisterBinary2Scalar<Vector<double>, double, Vector<double>>(OperatorType.Subtract, vectorScalarSubtraction, Operations.CreateRealVector, target);
            // Multiply has only the two scalar forms for vectors; no vector-vector Multiply
            // delegate is registered.
            if (scalarVectorMultiplication == null)
                scalarVectorMultiplication = ScalarVectorMultiplication;
            RegisterBinary1Scalar<double, Vector<double>, Vector<double>>(OperatorType.Multiply, scalarVectorMultiplication, Operations.CreateRealVector, target);
            if (vectorScalarMultiplication == null)
                vectorScalarMultiplication = VectorScalarMultiplication;
            RegisterBinary2Scalar<Vector<double>, double, Vector<double>>(OperatorType.Multiply, vectorScalarMultiplication, Operations.CreateRealVector, target);
            // Division is registered with the scalar second only, so a vector divided by a double
            // has an entry but a double divided by a vector does not.
            if (vectorScalarDivision == null)
                vectorScalarDivision = VectorScalarDivision;
            RegisterBinary2Scalar<Vector<double>, double, Vector<double>>(OperatorType.Divide, vectorScalarDivision, Operations.CreateRealVector, target);
            // Power has a vector-vector entry and a vector-scalar entry, both going through
            // Vector.ElementwisePow overloads; there is no scalar-first power entry.
            if (vectorElementwisePower == null)
                vectorElementwisePower = ElementwisePower;
            RegisterBinary<Vector<double>, Vector<double>, Vector<double>>(OperatorType.Power, vectorElementwisePower, Operations.CreateRealVector, target);
            if (vectorScalarPower == null)
                vectorScalarPower = VectorScalarPower;
            RegisterBinary2Scalar<Vector<double>, double, Vector<double>>(OperatorType.Power, vectorScalarPower, Operations.CreateRealVector, target);
            // The vector dot product is registered as a whole operator class by its type instead
            // of through a delegate, after the vector delegates and before the matrix ones.
            RegisterOperator(typeof(RealVectorDot), target);
            // The matrix block repeats the vector sequence with CreateRealMatrix as the factory,
            // and adds a matrix-matrix Multiply entry.
            if (matrixNegative == null)
                matrixNegative = MatrixNegative;
            RegisterUnary<Matrix<double>, Matrix<double>>(OperatorType.Minus, matrixNegative, Operations.CreateRealMatrix, target);
            if (matrixSquareRoot == null)
                matrixSquareRoot = MatrixSquareRoot;
            RegisterUnary<Matrix<double>, Matrix<double>>(OperatorType.SquareRoot, matrixSquareRoot, Operations.CreateRealMatrix, target);
            if (matrixAbsolute == null)
                matrixAbsolute = MatrixAbsolute;
            RegisterUnary<Matrix<double>, Matrix<double>>(OperatorType.Absolute, matrixAbsolute, Operations.CreateRealMatrix, target);
            if (matrixAddition == null)
                matrixAddition = MatrixAddition;
            RegisterBinary<Matrix<double>, Matrix<double>, Matrix<double>>(OperatorType.Add, matrixAddition, Operations.CreateRealMatrix, target);
            if (scalarMatrixAddition == null)
                scalarMatrixAddition = ScalarMatrixAddition;
            RegisterBinary1Scalar<double, Matrix<double>, Matrix<double>>(OperatorType.Add, scalarMatrixAddition, Operations.CreateRealMatrix, target);
            if (matrixScalarAddition == null)
                matrixScalarAddition = MatrixScalarAddition;
            RegisterBinary2Scalar<Matrix<double>, double, Matrix<double>>(OperatorType.Add, matrixScalarAddition, Operations.CreateRealMatrix, target);
            if (matrixSubtraction == null)
                matrixSubtraction = MatrixSubtraction;
            RegisterBinary<Matrix<double>, Matrix<double>, Matrix<double>>(OperatorType.Subtract, matrixSubtraction, Operations.CreateRealMatrix, target);
            if (scalarMatrixSubtraction == null)
                scalarMatrixSubtraction = ScalarMatrixSubtraction;
            RegisterBinary1Scalar<double, Matrix<double>, Matrix<double>>(OperatorType.Subtract, scalarMatrixSubtraction, Operations.CreateRealMatrix, target);
            if (matrixScalarSubtraction == null)
                matrixScalarSubtraction = MatrixScalarSubtraction;
            RegisterBinary2Scalar<Matrix<double>, double, Matrix<double>>(OperatorType.Subtract, matrixScalarSubtraction, Operations.CreateRealMatrix, target);
            if (matrixMultiplication == null)
                matrixMultiplication = MatrixMultiplication;
            // Matrix-matrix Multiply uses the library's * operator on two matrices, while
            // matrix-matrix Power below uses ElementwisePow, so the two entries call different
            // operations.
            RegisterBinary<Matrix<double>, Matrix<double>, Matrix<double>>(OperatorType.Multiply, matrixMultiplication, Operations.CreateRealMatrix, target);
            if (scalarMatrixMultiplication == null)
                scalarMatrixMultiplication = ScalarMatrixMultiplication;
            RegisterBinary1Scalar<double, Matrix<double>, Matrix<double>>(OperatorType.Multiply, scalarMatrixMultiplication, Operations.CreateRealMatrix, target);
            if (matrixScalarMultiplication == null)
                matrixScalarMultiplication = MatrixScalarMultiplication;
            RegisterBinary2Scalar<Matrix<double>, double, Matrix<double>>(OperatorType.Multiply, matrixScalarMultiplication, Operations.CreateRealMatrix, target);
            if (matrixScalarDivision == null)
                matrixScalarDivision = MatrixScalarDivision;
            // As with vectors, Divide exists only with the scalar on the right.
            RegisterBinary2Scalar<Matrix<double>, double, Matrix<double>>(OperatorType.Divide, matrixScalarDivision, Operations.CreateRealMatrix, target);
            if (matrixElementwisePower == null)
                matrixElementwisePower = MatrixElementwisePower;
            RegisterBinary<Matrix<double>, Matrix<double>, Matrix<double>>(OperatorType.Power, matrixElementwisePower, Operations.CreateRealMatrix, target);
            if (matrixScalarPower == null)
                matrixScalarPower = MatrixScalarPower;
            // Last registration. A new matrix operator follows the same pattern: a static field, a
            // null check and a Register call.
            RegisterBinary2Scalar<Matrix<double>, double, Matrix<double>>(OperatorType.Power, matrixScalarPower, Operations.CreateRealMatrix, target);
        }

        private static Vector<double> Negative(Vector<double> x)
        {
            // Relies on the library's unary minus for vectors; this method and the others here are
            // reached only through the cached delegates.
            return -x;
        }

        private static Vector<double> VectorSquareRoot(Vector<double> x)
        {
            // Passes the whole vector to the library's Vector.Sqrt. No check for negative elements
            // is made here, so how they come out is left to the library.
            return Vector.Sqrt(x);
        }

        private static Vector<double> VectorAbsolute(Vector<double> x)
        {
            // Serves the Absolute operator; the declared return type makes the result a vector,
            // not a single scalar norm.
            return Vector.Abs(x);
        }

        private static Vector<double> Addition(Vector<double> x, Vector<double> y)
        {
            // Both vectors go to the library's + operator; this method does not compare their
            // lengths.
            return x + y;
        }

        private static Vector<double> ScalarVectorAddition(double x, Vector<double> y)
        {
            // The scalar comes first, matching the double-first type arguments of
            // RegisterBinary1Scalar. The body looks like the other two Add methods but reaches a
            // different operator overload.
            return x + y;
        }

        private static Vector<double> VectorScalarAddition(Vector<double> x, double y)
        {
            return x + y;
        }

        private static Vector<double> Subtraction(Vector<double> x, Vector<double> y)
        {
            return x - y;
        }

        private static Vector<double> ScalarVectorSubtraction(double x, Vector<double> y)
        {
            // Operand order matters here: a scalar 10 and a vector y give 10 - y, while the
            // vector-scalar method below gives y - 10 for the same values.
            return x - y;
        }

        private static Vector<double> VectorScalarSubtraction(Vector<double> x, double y)
        {
            return x - y;
        }

        private static Vector<double> ScalarVectorMultiplication(double x, Vector<double> y)
        {
            // Scalar-first and vector-first multiplication are separate methods because each
            // registration fixes the position of the double in its type arguments.
            return x * y;
        }

        private static Vector<double> VectorScalarMultiplication(Vector<double> x, double y)
        {
            return x * y;
        }
        private static Vector<double> VectorScalarDivision(Vector<double> x, double y)
        {
            // No zero test is made; a zero divisor is passed to the library's / operator as is.
            return x / y;
        }

        private static Vector<double> ElementwisePower(Vector<double> x, Vector<double> y)
        {
            // Both operands go to Vector.ElementwisePow; this method does not compare their
            // lengths.
            return Vector.ElementwisePow(x, y);
        }

        private static Vector<double> VectorScalarPower(Vector<double> x, double y)
        {
            // Same helper as the vector-vector case, selected here by overload resolution on the
            // double exponent.
            return Vector.ElementwisePow(x, y);
        }

        //Matrix
        private static Matrix<double> MatrixNegative(Matrix<double> x)
        {
            // The matrix methods mirror the vector ones one for one, except MatrixMultiplication,
            // which has no vector counterpart.
            return -x;
        }

        private static Matrix<double> MatrixSquareRoot(Matrix<double> x)
        {
            return Matrix.Sqrt(x);
        }

        private static Matrix<double> MatrixAbsolute(Matrix<double> x)
        {
            return Matrix.Abs(x);
        }

        private static Matrix<double> MatrixAddition(Matrix<double> x, Matrix<double> y)
        {
            return x + y;
        }

        private static Matrix<double> ScalarMatrixAddition(double x, Matrix<double> y)
        {
            return x + y;
        }

        private static Matrix<double> MatrixScalarAddition(Matrix<double> x, double y)
        {
            return x + y;
        }

        private static Matrix<double> MatrixSubtraction(Matrix<double> x, Matrix<double> y)
        {
            return x - y;
        }

        private static Matrix<double> ScalarMatrixSubtraction(double x, Matrix<double> y)
        {
            // As for vectors, the scalar is the left operand, so a scalar 1 and a matrix y give 1
            // - y.
            return x - y;
        }

        private static Matrix<double> MatrixScalarSubtraction(Matrix<double> x, double y)
        {
            return x - y;
        }

        private static Matrix<double> MatrixMultiplication(Matrix<double> x, Matrix<double> y)
        {
            // Operands are passed in the order received, x on the left and y on the right, which
            // is the order registered for matrix-matrix Multiply.
            return x * y;
        }

        private static Matrix<double> ScalarMatrixMultiplication(double x, Matrix<double> y)
        {
            return x * y;
        }

        private static Matrix<double> MatrixScalarMultiplication(Matrix<double> x, double y)
        {
            return x * y;
        }
        private static Matrix<double> MatrixScalarDivision(Matrix<double> x, double y)
        {
            // As for vectors, no zero test is made on the divisor.
            return x / y;
        }

        private static Matrix<double> MatrixElementwisePower(Matrix<double> x, Matrix<double> y)
        {
            // This is the target of matrix-matrix Power; the matrix product above is a separate
            // method.
            return Matrix.ElementwisePow(x, y);
        }

        private static Matrix<double> MatrixScalarPower(Matrix<double> x, double y)
        {
            // Uses the double-exponent overload of Matrix.ElementwisePow, paired with the
            // scalar-second Power registration.
            return Matrix.ElementwisePow(x, y);
        }
    }
}
