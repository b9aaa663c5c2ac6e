/*
 * Fixes the operator kind for each member of several operator families, and supplies concrete
 * operators that are built while the program runs. Each abstract class overrides GetOperatorType
 * with a sealed method that returns one OperatorType value. A derived class therefore only adds
 * what its base operator still needs. RuntimeUnaryOperator and RuntimeBinaryOperator read operand
 * and return types from a MethodInfo and call it by reflection. The two generic runtime classes
 * take those types from their type arguments and call a delegate, while overriding the same
 * members as their reflection-based counterparts.
 */
using System;
using System.Reflection;
using NRTE;

namespace Analytics.Operators
{
  /// <summary>
  /// The comparison family extends BinaryBooleanOperator. Because GetOperatorType is sealed,
  /// anything deriving from, say, GreaterOperator reports OperatorType.Greater, whatever else it
  /// overrides.
  /// </summary>
  public abstract class ApproximatelyOperator : BinaryBooleanOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Approximately;
    }
  }

  public abstract class NotequalOperator : BinaryBooleanOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Notequal;
    }
  }

  public abstract class GreaterOperator : BinaryBooleanOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Greater;
    }
  }

  public abstract class LessOperator : BinaryBooleanOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Less;
    }
  }

  public abstract class GreaterorequalOperator : BinaryBooleanOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Greaterorequal;
    }
  }

  public abstract class LessorequalOperator : BinaryBooleanOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Lessorequal;
    }
  }

  /// <summary>
  /// Arithmetic kinds share BinaryOperator as their base, the same base RuntimeBinaryOperator
  /// extends. A hand-written AddOperator subclass and a reflected operator built with
  /// OperatorType.Add can therefore be held through the same base type and report the same kind.
  /// </summary>
  public abstract class AddOperator : BinaryOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Add;
    }
  }

  public abstract class SubtractOperator : BinaryOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Subtract;
    }
  }

  public abstract class MultiplyOperator : BinaryOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Multiply;
    }
  }

  public abstract class DivideOperator : BinaryOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Divide;
    }
  }

  public abstract class DotOperator : BinaryOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Dot;
    }
  }

  public abstract class PowerOperator : BinaryOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Power;
    }
  }

  /// <summary>
  /// Single-operand kinds derive from UnaryOperator. The sealed override is the only member these
  /// classes add, so operand type, return type and Operation come either from the derived class or
  /// from UnaryOperator.
  /// </summary>
  public abstract class MinusOperator : UnaryOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Minus;
    }
  }

  public abstract class SquareRootOperator : UnaryOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.SquareRoot;
    }
  }

  public abstract class TildeOperator : UnaryOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Tilde;
    }
  }

  public abstract class FactorialOperator : UnaryOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Factorial;
    }
  }

  public abstract class ApostropheOperator : UnaryOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Apostrophe;
    }
  }

  public abstract class QuestionOperator : UnaryOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Question;
    }
  }

  public abstract class NumberOperator : UnaryOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Number;
    }
  }

  public abstract class AbsoluteOperator : UnaryOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Absolute;
    }
  }

  /// <summary>
  /// These five kinds extend UnarySpecialOperator rather than UnaryOperator. The choice of base
  /// class, not the OperatorType value, is what places them in a family of their own.
  /// </summary>
  public abstract class DerivativeOperator : UnarySpecialOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Derivative;
    }
  }

  public abstract class IntegralOperator : UnarySpecialOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Integral;
    }
  }

  public abstract class DeltaOperator : UnarySpecialOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Delta;
    }
  }

  public abstract class SumOperator : UnarySpecialOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Sum;
    }
  }

  public abstract class ProductOperator : UnarySpecialOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Product;
    }
  }

  /// <summary>
  /// The arrow kinds use BinarySpecialOperator. There are six classes, one per direction, each
  /// returning a distinct OperatorType value.
  /// </summary>
  public abstract class LeftarrowOperator : BinarySpecialOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Leftarrow;
    }
  }

  public abstract class RightarrowOperator : BinarySpecialOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Rightarrow;
    }
  }

  public abstract class UparrowOperator : BinarySpecialOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Uparrow;
    }
  }

  public abstract class DownarrowOperator : BinarySpecialOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Downarrow;
    }
  }

  public abstract class LeftrightarrowOperator : BinarySpecialOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Leftrightarrow;
    }
  }

  public abstract class UpdownarrowOperator : BinarySpecialOperator
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Updownarrow;
    }
  }

  /// <summary>
  /// The generic counterparts carry operand types as type arguments instead of leaving them to
  /// overrides. The comparison classes take only two type arguments because their base,
  /// GenericBinaryBooleanOperator, receives no return type argument.
  /// </summary>
  public abstract class GenericIdenticallyOperator<Operand1Type, Operand2Type> : GenericBinaryBooleanOperator<Operand1Type, Operand2Type>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Identically;
    }
  }

  public abstract class GenericApproximatelyOperator<Operand1Type, Operand2Type> : GenericBinaryBooleanOperator<Operand1Type, Operand2Type>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Approximately;
    }
  }

  public abstract class GenericNotequalOperator<Operand1Type, Operand2Type> : GenericBinaryBooleanOperator<Operand1Type, Operand2Type>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Notequal;
    }
  }

  public abstract class GenericGreaterOperator<Operand1Type, Operand2Type> : GenericBinaryBooleanOperator<Operand1Type, Operand2Type>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Greater;
    }
  }

  public abstract class GenericLessOperator<Operand1Type, Operand2Type> : GenericBinaryBooleanOperator<Operand1Type, Operand2Type>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Less;
    }
  }

  public abstract class GenericGreaterorequalOperator<Operand1Type, Operand2Type> : GenericBinaryBooleanOperator<Operand1Type, Operand2Type>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Greaterorequal;
    }
  }

  public abstract class GenericLessorequalOperator<Operand1Type, Operand2Type> : GenericBinaryBooleanOperator<Operand1Type, Operand2Type>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Lessorequal;
    }
  }

  /// <summary>
  /// Generic arithmetic classes pass a third type argument, ReturnType, to GenericBinaryOperator.
  /// For example, GenericAddOperator&lt;int, int, long&gt; still reports OperatorType.Add whatever
  /// types are chosen.
  /// </summary>
  public abstract class GenericAddOperator<Operand1Type, Operand2Type, ReturnType> : GenericBinaryOperator<Operand1Type, Operand2Type, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Add;
    }
  }

  public abstract class GenericSubtractOperator<Operand1Type, Operand2Type, ReturnType> : GenericBinaryOperator<Operand1Type, Operand2Type, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Subtract;
    }
  }

  public abstract class GenericMultiplyOperator<Operand1Type, Operand2Type, ReturnType> : GenericBinaryOperator<Operand1Type, Operand2Type, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Multiply;
    }
  }

  public abstract class GenericDivideOperator<Operand1Type, Operand2Type, ReturnType> : GenericBinaryOperator<Operand1Type, Operand2Type, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Divide;
    }
  }

  public abstract class GenericDotOperator<Operand1Type, Operand2Type, ReturnType> : GenericBinaryOperator<Operand1Type, Operand2Type, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Dot;
    }
  }

  public abstract class GenericPowerOperator<Operand1Type, Operand2Type, ReturnType> : GenericBinaryOperator<Operand1Type, Operand2Type, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Power;
    }
  }

  /// <summary>
  /// Generic unary kinds take an operand type argument and a return type argument. As with the
  /// non-generic classes, the operator kind is the only thing fixed here.
  /// </summary>
  public abstract class GenericMinusOperator<OperandType, ReturnType> : GenericUnaryOperator<OperandType, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Minus;
    }
  }

  public abstract class GenericSquareRootOperator<OperandType, ReturnType> : GenericUnaryOperator<OperandType, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.SquareRoot;
    }
  }

  public abstract class GenericTildeOperator<OperandType, ReturnType> : GenericUnaryOperator<OperandType, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Tilde;
    }
  }

  public abstract class GenericFactorialOperator<OperandType, ReturnType> : GenericUnaryOperator<OperandType, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Factorial;
    }
  }

  public abstract class GenericApostropheOperator<OperandType, ReturnType> : GenericUnaryOperator<OperandType, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Apostrophe;
    }
  }

  public abstract class GenericAbsoluteOperator<OperandType, ReturnType> : GenericUnaryOperator<OperandType, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Absolute;
    }
  }

  /// <summary>
  /// These five generic classes mirror the non-generic special unary kinds, with
  /// GenericUnarySpecialOperator as their base.
  /// </summary>
  public abstract class GenericDerivativeOperator<OperandType, ReturnType> : GenericUnarySpecialOperator<OperandType, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Derivative;
    }
  }

  public abstract class GenericIntegralOperator<OperandType, ReturnType> : GenericUnarySpecialOperator<OperandType, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Integral;
    }
  }

  public abstract class GenericDeltaOperator<OperandType, ReturnType> : GenericUnarySpecialOperator<OperandType, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Delta;
    }
  }

  public abstract class GenericSumOperator<OperandType, ReturnType> : GenericUnarySpecialOperator<OperandType, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Sum;
    }
  }

  public abstract class GenericProductOperator<OperandType, ReturnType> : GenericUnarySpecialOperator<OperandType, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Product;
    }
  }

  /// <summary>
  /// Generic arrow kinds take two operand types and a return type, passed on to
  /// GenericBinarySpecialOperator.
  /// </summary>
  public abstract class GenericLeftarrowOperator<Operand1Type, Operand2Type, ReturnType> : GenericBinarySpecialOperator<Operand1Type, Operand2Type, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Leftarrow;
    }
  }

  public abstract class GenericRightarrowOperator<Operand1Type, Operand2Type, ReturnType> : GenericBinarySpecialOperator<Operand1Type, Operand2Type, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Rightarrow;
    }
  }

  public abstract class GenericUparrowOperator<Operand1Type, Operand2Type, ReturnType> : GenericBinarySpecialOperator<Operand1Type, Operand2Type, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Uparrow;
    }
  }

  public abstract class GenericDownarrowOperator<Operand1Type, Operand2Type, ReturnType> : GenericBinarySpecialOperator<Operand1Type, Operand2Type, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Downarrow;
    }
  }

  public abstract class GenericLeftrightarrowOperator<Operand1Type, Operand2Type, ReturnType> : GenericBinarySpecialOperator<Operand1Type, Operand2Type, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Leftrightarrow;
    }
  }

  public abstract class GenericUpdownarrowOperator<Operand1Type, Operand2Type, ReturnType> : GenericBinarySpecialOperator<Operand1Type, Operand2Type, ReturnType>
  {
    protected sealed override OperatorType GetOperatorType()
    {
      return OperatorType.Updownarrow;
    }
  }

  /// <summary>
  /// Wraps a method found by reflection as a unary operator. The operator kind comes from a
  /// constructor argument instead of a fixed override, so one class serves every unary kind.
  /// </summary>
  public class RuntimeUnaryOperator : UnaryOperator
  {
    protected OperatorType operatorType;
    protected Type operandType;
    protected Type returnType;
    /// <summary>
    /// This is the method that Operation calls. The constructor fills it together with operandType
    /// and returnType from the same MethodInfo, so the three describe one method.
    /// </summary>
    protected MethodInfo operation;

    protected sealed override OperatorType GetOperatorType()
    {
      return operatorType;
    }
    protected sealed override Type GetOperandType()
    {
      return operandType;
    }
    protected sealed override Type GetReturnType()
    {
      return returnType;
    }
    protected sealed override Object Operation(Object operand)
    {
      try
      {
        // The null target means the wrapped method must be static. The operand is passed as the
        // only element of the argument array.
        return operation.Invoke(null, new object[] { operand });
      }
      catch (Exception exception)
      {
        // Invoke wraps anything the called method throws in a TargetInvocationException.
        // Rethrowing InnerException hands callers the method's own exception type. Exceptions that
        // carry no inner exception are rethrown unchanged by the bare throw.
        if (exception.InnerException != null) throw exception.InnerException;
        else throw;
      }
    }
    /// <summary>
    /// Leaves operation null and the types unset. Since the fields are protected, they must be
    /// assigned, for example by a derived class, before Operation or the type getters are used.
    /// </summary>
    public RuntimeUnaryOperator() { }
    public RuntimeUnaryOperator(OperatorType t, MethodInfo op)
    {
      operatorType = t;
      ParameterInfo[] parameters = op.GetParameters();
      // The count is checked before parameters[0] is read. A method with, say, two parameters
      // fails here with ParameterCountException(1, 2), which carries the required count and then
      // the found count, instead of causing an error at call time.
      int parametercount = Utilities.SafeArrayLength(parameters);
      if (parametercount != 1) throw new ParameterCountException(1, parametercount);
      operation = op;
      // The operand type is the declared parameter type. A method taking Object therefore makes
      // GetOperandType report Object, whatever values it actually accepts.
      operandType = parameters[0].ParameterType;
      // The declared return type is used, so a method returning void makes GetReturnType report
      // System.Void.
      returnType = op.ReturnType;
    }
  }

  /// <summary>
  /// This is the two-operand form of the reflection wrapper, with the same construction and
  /// unwrapping pattern as RuntimeUnaryOperator.
  /// </summary>
  public class RuntimeBinaryOperator : BinaryOperator
  {
    protected OperatorType operatorType;
    protected Type operand1Type;
    protected Type operand2Type;
    protected Type returnType;
    protected MethodInfo operation;

    protected sealed override OperatorType GetOperatorType()
    {
      return operatorType;
    }
    protected sealed override Type GetOperand1Type()
    {
      return operand1Type;
    }
    protected sealed override Type GetOperand2Type()
    {
      return operand2Type;
    }
    protected sealed override Type GetReturnType()
    {
      return returnType;
    }
    protected sealed override Object Operation(Object operand1, Object operand2)
    {
      try
      {
        // The array order follows the parameter order, so operand1 binds to the first parameter,
        // whose type operand1Type holds. The null target again requires a static method.
        return operation.Invoke(null, new object[] { operand1, operand2 });
      }
      catch (Exception exception)
      {
        // This unwraps TargetInvocationException in the same way as the unary wrapper, so callers
        // see the exception the wrapped method threw.
        if (exception.InnerException != null) throw exception.InnerException;
        else throw;
      }
    }
    /// <summary>
    /// Leaves every field at its default value, so operation must be assigned before Operation is
    /// called.
    /// </summary>
    public RuntimeBinaryOperator() { }
    public RuntimeBinaryOperator(OperatorType t, MethodInfo op)
    {
      operatorType = t;
      ParameterInfo[] parameters = op.GetParameters();
      int parametercount = Utilities.SafeArrayLength(parameters);
      // Only a method with exactly two parameters is accepted. A one-parameter method fails with
      // ParameterCountException(2, 1) before parameters[1] could be indexed out of range.
      if (parametercount != 2) throw new ParameterCountException(2, parametercount);
      operation = op;
      operand1Type = parameters[0].ParameterType;
      operand2Type = parameters[1].ParameterType;
      returnType = op.ReturnType;
    }
  }

  /// <summary>
  /// A delegate-based unary operator. Its types come from the type arguments, so no reflection or
  /// parameter-count check is needed. It extends the non-generic UnaryOperator, so it can stand
  /// wherever RuntimeUnaryOperator can.
  /// </summary>
  public class GenericRuntimeUnaryOperator<OperandType, ReturnType> : UnaryOperator
  {
    protected OperatorType operatorType;
    protected GenericUnaryOperation<OperandType, ReturnType> operation;

    protected sealed override OperatorType GetOperatorType()
    {
      return operatorType;
    }
    protected sealed override Type GetOperandType()
    {
      // Reports the type argument itself, not the runtime type of any operand passed to Operation.
      return typeof(OperandType);
    }
    protected sealed override Type GetReturnType()
    {
      return typeof(ReturnType);
    }
    protected sealed override Object Operation(Object operand)
    {
      // The cast from Object is an unboxing or reference cast. With OperandType int, a boxed long
      // 5 throws InvalidCastException because unboxing needs the exact type, and for a
      // non-nullable value type a null operand throws NullReferenceException. A value-type result
      // is boxed on return.
      return operation((OperandType)operand);
    }
    /// <summary>
    /// Leaves operation null, so it has to be set before Operation runs.
    /// </summary>
    public GenericRuntimeUnaryOperator() { }
    public GenericRuntimeUnaryOperator(OperatorType t, GenericUnaryOperation<OperandType, ReturnType> op)
    {
      operatorType = t;
      operation = op;
    }
  }

  /// <summary>
  /// The two-operand delegate wrapper. Operand and return types are fixed by the three type
  /// arguments, and the operator kind comes from the constructor.
  /// </summary>
  public class GenericRuntimeBinaryOperator<Operand1Type, Operand2Type, ReturnType> : BinaryOperator
  {
    protected OperatorType operatorType;
    protected GenericBinaryOperation<Operand1Type, Operand2Type, ReturnType> operation;

    protected sealed override OperatorType GetOperatorType()
    {
      return operatorType;
    }
    protected sealed override Type GetOperand1Type()
    {
      return typeof(Operand1Type);
    }
    protected sealed override Type GetOperand2Type()
    {
      return typeof(Operand2Type);
    }
    protected sealed override Type GetReturnType()
    {
      return typeof(ReturnType);
    }
    protected sealed override Object Operation(Object operand1, Object operand2)
    {
      // Arguments are evaluated left to right, so a wrong first operand throws
      // InvalidCastException before the second one is cast. Both casts follow the same unboxing
      // rules as the unary version.
      return operation((Operand1Type)operand1, (Operand2Type)operand2);
    }
    /// <summary>
    /// Leaves operation null, so it must be assigned before Operation is called.
    /// </summary>
    public GenericRuntimeBinaryOperator() { }
    public GenericRuntimeBinaryOperator(OperatorType t, GenericBinaryOperation<Operand1Type, Operand2Type, ReturnType> op)
    {
      operatorType = t;
      operation = op;
    }
  }
}
