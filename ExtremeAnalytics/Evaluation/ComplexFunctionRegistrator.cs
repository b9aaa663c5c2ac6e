/*
 * Registers complex-number functions into an OperationSet under names such as "sin", "log" and
 * "Re". It does this in three groups in a fixed order: function types passed to RegisterFunction,
 * then overloads on complex vectors, then the same overloads on complex matrices. Each vector or
 * matrix registration supplies a name, a lambda that computes with Extreme.Mathematics types, and
 * an Operations factory that wraps the result; the factory must match the lambda's result type.
 * Several names, "log" above all, are registered more than once with different operand types, so
 * one name covers several kinds of input.
 */
using System;
using Analytics;
using Extreme.Mathematics;

namespace ExtremeAnalytics.Evaluation
{
    /// <summary>
    /// Registrator for complex functions.
    /// </summary>
    public class ComplexFunctionRegistrator : Registrator
    {
        /// <summary>
        /// Only adds entries to target and returns nothing; every call below uses the same target,
        /// so calling this on one set registers all the groups together.
        /// </summary>
        public override void Register(OperationSet target)
        {
            // Each function here is registered by its Type, not by a name and lambda, so the name
            // and argument handling come from the registered type itself.
            RegisterFunction(typeof(ComplexRe), target);
            RegisterFunction(typeof(ComplexIm), target);
            RegisterFunction(typeof(ComplexAbs), target);
            RegisterFunction(typeof(ComplexSqrt), target);
            RegisterFunction(typeof(ComplexArg), target);
            RegisterFunction(typeof(ComplexConj), target);
            RegisterFunction(typeof(ComplexExp), target);
            RegisterFunction(typeof(ComplexSin), target);
            RegisterFunction(typeof(ComplexCos), target);
            RegisterFunction(typeof(ComplexTan), target);
            RegisterFunction(typeof(ComplexSinH), target);
            RegisterFunction(typeof(ComplexCosH), target);
            RegisterFunction(typeof(ComplexTanH), target);
            RegisterFunction(typeof(ComplexArcsin), target);
            RegisterFunction(typeof(ComplexArccos), target);
            RegisterFunction(typeof(ComplexArctan), target);
            RegisterFunction(typeof(ComplexLg), target);
            RegisterFunction(typeof(ComplexLb), target);
            RegisterFunction(typeof(ComplexLn), target);
            // Three separate log types are registered next to each other; each is its own
            // registration, matching the several "log" overloads registered for vectors and
            // matrices below.
            RegisterFunction(typeof(ComplexLog), target);
            RegisterFunction(typeof(RealComplexLog), target);
            RegisterFunction(typeof(ComplexRealLog), target);

            // Vector operations
            RegisterSimple<Vector<Complex<double>>, Vector<Complex<double>>>("sin",
                x => Vector.Sin(x), Operations.CreateComplexVector, target);
            // Each vector entry takes one Vector<Complex<double>> and returns a new complex
            // vector, which CreateComplexVector wraps for the caller.
            RegisterSimple<Vector<Complex<double>>, Vector<Complex<double>>>("cos",
                x => Vector.Cos(x), Operations.CreateComplexVector, target);
            RegisterSimple<Vector<Complex<double>>, Vector<Complex<double>>>("tan",
                x => Vector.Tan(x), Operations.CreateComplexVector, target);
            RegisterSimple<Vector<Complex<double>>, Vector<Complex<double>>>("sinh",
                x => Vector.Sinh(x), Operations.CreateComplexVector, target);
            RegisterSimple<Vector<Complex<double>>, Vector<Complex<double>>>("cosh",
                x => Vector.Cosh(x), Operations.CreateComplexVector, target);
            RegisterSimple<Vector<Complex<double>>, Vector<Complex<double>>>("tanh",
                x => Vector.Tanh(x), Operations.CreateComplexVector, target);
            RegisterSimple<Vector<Complex<double>>, Vector<Complex<double>>>("arcsin",
                x => Vector.Asin(x), Operations.CreateComplexVector, target);
            RegisterSimple<Vector<Complex<double>>, Vector<Complex<double>>>("arccos",
                x => Vector.Acos(x), Operations.CreateComplexVector, target);
            RegisterSimple<Vector<Complex<double>>, Vector<Complex<double>>>("arctan",
                x => Vector.Atan(x), Operations.CreateComplexVector, target);
            // Named by a Symbols constant rather than a literal, so the name this entry answers to
            // changes with that constant.
            RegisterSimple<Vector<Complex<double>>, Vector<Complex<double>>>(Symbols.Exponent,
                x => Vector.Exp(x), Operations.CreateComplexVector, target);
            // Base-10 log by change of base: the natural log is scaled by 1/ln 10, about 0.4343.
            // For an element equal to 100, ln 100 is about 4.605, and 4.605 times 0.4343 gives 2.
            RegisterSimple<Vector<Complex<double>>, Vector<Complex<double>>>("lg",
                x => Vector.Log(x) * (Complex<double>)(1 / Math.Log(10)), Operations.CreateComplexVector, target);
            // The same change of base with 1/ln 2, about 1.4427: an element equal to 8 has ln 8 of
            // about 2.079, and scaling gives 3.
            RegisterSimple<Vector<Complex<double>>, Vector<Complex<double>>>("lb",
                x => Vector.Log(x) * (Complex<double>)(1 / Math.Log(2)), Operations.CreateComplexVector, target);
            RegisterSimple<Vector<Complex<double>>, Vector<Complex<double>>>(Symbols.NaturalLogarithm,
                x => Vector.Log(x), Operations.CreateComplexVector, target);
            // A real base b is turned into a factor with Math.Log, which works only on reals. b =
            // 1 gives 1/0, a positive infinity; a negative b gives NaN. The lambda takes the base
            // first and the operand second.
            RegisterScalarParametric<double, Vector<Complex<double>>, Vector<Complex<double>>>("log",
                (b, x) => Vector.Log(x) * (Complex<double>)(1 / Math.Log(b)), Operations.CreateComplexVector, target);
            // Same name and operand type as the line above, but the base is complex. The factor
            // comes from the complex logarithm of b, so bases that Math.Log cannot handle can be
            // given here as complex numbers.
            RegisterScalarParametric<Complex<double>, Vector<Complex<double>>, Vector<Complex<double>>>("log",
                (b, x) => Vector.Log(x) * (1 / Complex<double>.Log(b)), Operations.CreateComplexVector, target);
            // With a vector base, each element of x is divided by the log of the element of b at
            // the same index, so x and b are paired position by position.
            RegisterParametric<Vector<Complex<double>>, Vector<Complex<double>>, Vector<Complex<double>>>("log",
                (b, x) => Vector.ElementwiseDivide(Vector.Log(x), Vector.Log(b)), Operations.CreateComplexVector, target);
            // Re and Im return real vectors, so they use CreateRealVector; passing the complex
            // factory here would not match the lambda's result type.
            RegisterSimple<Vector<Complex<double>>, Vector<double>>("Re", x => x.GetRealPart<double>(),
                Operations.CreateRealVector, target);
            RegisterSimple<Vector<Complex<double>>, Vector<double>>("Im", x => x.GetImaginaryPart<double>(),
                Operations.CreateRealVector, target);
            // Conj keeps the complex element type, so it goes back to the complex factory.
            RegisterSimple<Vector<Complex<double>>, Vector<Complex<double>>>("Conj", x => x.Conjugate(),
                Operations.CreateComplexVector, target);
            RegisterSimple<Vector<Complex<double>>, Vector<Complex<double>>>("sqrt", x => Vector.Sqrt(x),
                Operations.CreateComplexVector, target);

            // Matrix operations
            RegisterSimple<Matrix<Complex<double>>, Matrix<Complex<double>>>("sin",
                x => Matrix.Sin(x), Operations.CreateComplexMatrix, target);
            // The matrix group repeats the vector names in the same order, using Matrix functions
            // and the CreateComplexMatrix factory.
            RegisterSimple<Matrix<Complex<double>>, Matrix<Complex<double>>>("cos",
                x => Matrix.Cos(x), Operations.CreateComplexMatrix, target);
            RegisterSimple<Matrix<Complex<double>>, Matrix<Complex<double>>>("tan",
                x => Matrix.Tan(x), Operations.CreateComplexMatrix, target);
            RegisterSimple<Matrix<Complex<double>>, Matrix<Complex<double>>>("sinh",
                x => Matrix.Sinh(x), Operations.CreateComplexMatrix, target);
            RegisterSimple<Matrix<Complex<double>>, Matrix<Complex<double>>>("cosh",
                x => Matrix.Cosh(x), Operations.CreateComplexMatrix, target);
            RegisterSimple<Matrix<Complex<double>>, Matrix<Complex<double>>>("tanh",
                x => Matrix.Tanh(x), Operations.CreateComplexMatrix, target);
            RegisterSimple<Matrix<Complex<double>>, Matrix<Complex<double>>>("arcsin",
                x => Matrix.Asin(x), Operations.CreateComplexMatrix, target);
            RegisterSimple<Matrix<Complex<double>>, Matrix<Complex<double>>>("arccos",
                x => Matrix.Acos(x), Operations.CreateComplexMatrix, target);
            RegisterSimple<Matrix<Complex<double>>, Matrix<Complex<double>>>("arctan",
                x => Matrix.Atan(x), Operations.CreateComplexMatrix, target);
            RegisterSimple<Matrix<Complex<double>>, Matrix<Complex<double>>>(Symbols.Exponent,
                x => Matrix.Exp(x), Operations.CreateComplexMatrix, target);
            // Uses the same 1/ln 10 scaling as the vector "lg" entry, applied to the result of
            // Matrix.Log.
            RegisterSimple<Matrix<Complex<double>>, Matrix<Complex<double>>>("lg",
                x => Matrix.Log(x) * (Complex<double>)(1 / Math.Log(10)), Operations.CreateComplexMatrix, target);
            RegisterSimple<Matrix<Complex<double>>, Matrix<Complex<double>>>("lb",
                x => Matrix.Log(x) * (Complex<double>)(1 / Math.Log(2)), Operations.CreateComplexMatrix, target);
            RegisterSimple<Matrix<Complex<double>>, Matrix<Complex<double>>>(Symbols.NaturalLogarithm,
                x => Matrix.Log(x), Operations.CreateComplexMatrix, target);
            // Real-base matrix log has the same edge cases as its vector form: b = 1 gives an
            // infinite factor and a negative b gives NaN.
            RegisterScalarParametric<double, Matrix<Complex<double>>, Matrix<Complex<double>>>("log",
                (b, x) => Matrix.Log(x) * (Complex<double>)(1 / Math.Log(b)), Operations.CreateComplexMatrix, target);
            RegisterScalarParametric<Complex<double>, Matrix<Complex<double>>, Matrix<Complex<double>>>("log",
                (b, x) => Matrix.Log(x) * (1 / Complex<double>.Log(b)), Operations.CreateComplexMatrix, target);
            // A matrix base is combined with Matrix.ElementwiseDivide, pairing each entry's log
            // with the base entry in the same row and column.
            RegisterParametric<Matrix<Complex<double>>, Matrix<Complex<double>>, Matrix<Complex<double>>>("log",
                (b, x) => Matrix.ElementwiseDivide(Matrix.Log(x), Matrix.Log(b)), Operations.CreateComplexMatrix, target);
            // Real and imaginary parts of a complex matrix are real matrices, so they are wrapped
            // by CreateRealMatrix.
            RegisterSimple<Matrix<Complex<double>>, Matrix<double>>("Re", x => x.GetRealPart<double>(),
                Operations.CreateRealMatrix, target);
            RegisterSimple<Matrix<Complex<double>>, Matrix<double>>("Im", x => x.GetImaginaryPart<double>(),
                Operations.CreateRealMatrix, target);
            RegisterSimple<Matrix<Complex<double>>, Matrix<Complex<double>>>("Conj", x => x.Conjugate(),
                Operations.CreateComplexMatrix, target);
            // sqrt is the last registration. It keeps the complex element type and uses
            // CreateComplexMatrix, like the other complex-to-complex entries.
            RegisterSimple<Matrix<Complex<double>>, Matrix<Complex<double>>>("sqrt", x => Matrix.Sqrt(x),
                Operations.CreateComplexMatrix, target);
        }
    }
}
