/*
 * Registers real math functions by name on an operation set, first for Vector<double> operands and
 * then for Matrix<double> operands. The single Register override calls the base class helpers once
 * per name and operand type. Each call passes a name (a literal or an Analytics.Symbols entry), a
 * library function or inline delegate, the Operations factory matching the operand type, and the
 * target set. Base-2 and arbitrary-base logarithms are built from the natural logarithm by change
 * of base.
 */
using System;

using Extreme.Mathematics;

namespace ExtremeAnalytics.Evaluation
{
    /// 
    /// This class represents a registrator object that
    /// registers a set of functions to be used with real, floating-point values and -arrays.
    /// 
    public class RealFunctionRegistrator : Registrator
    {
        /// <summary>
        /// The same names are registered for both vector and matrix operands, so each name appears
        /// once per operand type, and "log" appears twice per type with different base parameter
        /// types.
        /// </summary>
        public override void Register(Analytics.OperationSet target)
        {
            // Every vector registration uses Operations.CreateRealVector, and every matrix
            // registration below uses Operations.CreateRealMatrix; the factory must match the type
            // argument of its call.
            RegisterSimple<Vector<double>, Vector<double>>(
                "sin", Vector.Sin, Operations.CreateRealVector, target
                );
            RegisterSimple<Vector<double>, Vector<double>>(
                "cos", Vector.Cos, Operations.CreateRealVector, target
                );
            RegisterSimple<Vector<double>, Vector<double>>(
                "tan", Vector.Tan, Operations.CreateRealVector, target
                );
            RegisterSimple<Vector<double>, Vector<double>>(
                "sinh", Vector.Sinh, Operations.CreateRealVector, target
                );
            RegisterSimple<Vector<double>, Vector<double>>(
                "cosh", Vector.Cosh, Operations.CreateRealVector, target
                );
            RegisterSimple<Vector<double>, Vector<double>>(
                "tanh", Vector.Tanh, Operations.CreateRealVector, target
                );
            RegisterSimple<Vector<double>, Vector<double>>(
                "arcsin", Vector.Asin, Operations.CreateRealVector, target
                );
            RegisterSimple<Vector<double>, Vector<double>>(
                "arccos", Vector.Acos, Operations.CreateRealVector, target
                );
            RegisterSimple<Vector<double>, Vector<double>>(
                "arctan", Vector.Atan, Operations.CreateRealVector, target
                );
            // Exponent and natural logarithm use shared symbols from Analytics.Symbols rather than
            // string literals, so their names follow that constant.
            RegisterSimple<Vector<double>, Vector<double>>(
                Analytics.Symbols.Exponent, Vector.Exp, Operations.CreateRealVector, target
                );
            RegisterSimple<Vector<double>, Vector<double>>(
                "lg", Vector.Log10, Operations.CreateRealVector, target
                );
            // Base-2 log by change of base, scaling ln(x) by 1/ln 2: for x = 8, ln 8 ≈ 2.0794
            // times 1.4427 gives 3.
            RegisterSimple<Vector<double>, Vector<double>>(
                "lb", delegate(Vector<double> x) { return Vector.Log(x) * (1.0 / Math.Log(2.0)); }, Operations.CreateRealVector, target
                );
            RegisterSimple<Vector<double>, Vector<double>>(
                Analytics.Symbols.NaturalLogarithm, Vector.Log, Operations.CreateRealVector, target
                );
            // Logarithm with a scalar base b, applied to every element as ln(x)/ln(b): b = 10, x =
            // 100 gives 4.605/2.303 = 2. For b = 1, Math.Log(b) is 0, so the factor is infinity.
            RegisterScalarParametric<double, Vector<double>, Vector<double>>(
                "log", delegate(double b, Vector<double> x) { return Vector.Log(x) * (1.0 / Math.Log(b)); }, 
                Operations.CreateRealVector, target
                );
            // Logarithm with a vector of bases, dividing element by element: b = [2, 10], x = [8,
            // 1000] gives [3, 3]. Both vectors must have matching lengths for the element-wise
            // divide.
            RegisterParametric<Vector<double>, Vector<double>, Vector<double>>(
                "log", delegate(Vector<double> b, Vector<double> x) { return Vector.ElementwiseDivide(Vector.Log(x), Vector.Log(b)); },
                Operations.CreateRealVector, target
                );
            RegisterSimple<Vector<double>, Vector<double>>(
                "abs", Vector.Abs, Operations.CreateRealVector, target
                );
            RegisterSimple<Vector<double>, Vector<double>>(
                "sqrt", Vector.Sqrt, Operations.CreateRealVector, target
                );
            RegisterSimple<Vector<double>, Vector<double>>(
                "floor", Vector.Floor, Operations.CreateRealVector, target
                );
            // Rounds halfway values to the nearest even number, so 2.5 becomes 2 and 3.5 becomes
            // 4, unlike rounding away from zero.
            RegisterSimple<Vector<double>, Vector<double>>(
                "round", delegate(Vector<double> x) { return Vector.Round(x, MidpointRounding.ToEven); }, Operations.CreateRealVector, target
                );

            // The matrix registrations repeat the vector names in the same order, with Matrix
            // library functions and the real-matrix factory.
            RegisterSimple<Matrix<double>, Matrix<double>>(
                "sin", Matrix.Sin, Operations.CreateRealMatrix, target
                );
            RegisterSimple<Matrix<double>, Matrix<double>>(
                "cos", Matrix.Cos, Operations.CreateRealMatrix, target
                );
            RegisterSimple<Matrix<double>, Matrix<double>>(
                "tan", Matrix.Tan, Operations.CreateRealMatrix, target
                );
            RegisterSimple<Matrix<double>, Matrix<double>>(
                "sinh", Matrix.Sinh, Operations.CreateRealMatrix, target
                );
            RegisterSimple<Matrix<double>, Matrix<double>>(
                "cosh", Matrix.Cosh, Operations.CreateRealMatrix, target
                );
            RegisterSimple<Matrix<double>, Matrix<double>>(
                "tanh", Matrix.Tanh, Operations.CreateRealMatrix, target
                );
            RegisterSimple<Matrix<double>, Matrix<double>>(
                "arcsin", Matrix.Asin, Operations.CreateRealMatrix, target
                );
            RegisterSimple<Matrix<double>, Matrix<double>>(
                "arccos", Matrix.Acos, Operations.CreateRealMatrix, target
                );
            RegisterSimple<Matrix<double>, Matrix<double>>(
                "arctan", Matrix.Atan, Operations.CreateRealMatrix, target
                );
            RegisterSimple<Matrix<double>, Matrix<double>>(
                Analytics.Symbols.Exponent, Matrix.Exp, Operations.CreateRealMatrix, target
                );
            RegisterSimple<Matrix<double>, Matrix<double>>(
                "lg", Matrix.Log10, Operations.CreateRealMatrix, target
                );
            // Base-2 log for matrices, scaling Matrix.Log by 1/ln 2 in the same way as the vector
            // version.
            RegisterSimple<Matrix<double>, Matrix<double>>(
                "lb", delegate(Matrix<double> x) { return Matrix.Log(x) * (1.0 / Math.Log(2.0)); }, Operations.CreateRealMatrix, target
                );
            RegisterSimple<Matrix<double>, Matrix<double>>(
                Analytics.Symbols.NaturalLogarithm, Matrix.Log, Operations.CreateRealMatrix, target
                );
            RegisterScalarParametric<double, Matrix<double>, Matrix<double>>(
                "log", delegate(double b, Matrix<double> x) { return Matrix.Log(x) * (1.0 / Math.Log(b)); }, 
                Operations.CreateRealMatrix, target
                );
            // Per-element base for matrices: each entry of ln(x) is divided by the matching entry
            // of ln(b), so both matrices need the same shape.
            RegisterParametric<Matrix<double>, Matrix<double>, Matrix<double>>(
                "log", delegate(Matrix<double> b, Matrix<double> x) { return Matrix.ElementwiseDivide(Matrix.Log(x), Matrix.Log(b)); },
                Operations.CreateRealMatrix, target
                );
            RegisterSimple<Matrix<double>, Matrix<double>>(
                "abs", Matrix.Abs, Operations.CreateRealMatrix, target
                );
            RegisterSimple<Matrix<double>, Matrix<double>>(
                "sqrt", Matrix.Sqrt, Operations.CreateRealMatrix, target
                );
            // Floor is the last matrix registration.
            RegisterSimple<Matrix<double>, Matrix<double>>(
                "floor", Matrix.Floor, Operations.CreateRealMatrix, target
                );
        }
    }
}
