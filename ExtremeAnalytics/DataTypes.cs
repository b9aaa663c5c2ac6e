// This file defines the supplementary runtime data types.
// To extend AnalyticsNet, this is the place to define your own data types.
// At present we have three: Real (double), Complex (Extreme.Mathematics.Complex<double>)
// and string.
using Analytics;
using Analytics.Formulae;
using Analytics.Variables;
using Extreme.Mathematics;
using NRTE;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ExtremeAnalytics
{
  using Syntactic = Analytics.Syntactic;
  using Operators = Analytics.Operators;
  using Functions = Analytics.Functions;
#region ARRAY_BASE_TYPES

  public abstract class Base
  {
  } // Base

  public abstract class BaseType
  {
  } // BaseType

  /// <summary>
  /// Abstract class for all array data types.
  /// Gives some convenience methods and a consistent structure to all array types
  /// in the namespace at it facilitates overloading with other AnalyticsNet namespaces.
  /// </summary>
  /// <typeparam name="T">The underlying type of the array.</typeparam>
  public abstract class BaseArray<T> : BaseType
  {
    public T Data;
    protected abstract string GetItemType();

    protected abstract string GetSize();

    /// <summary>
    /// A null wrapper converts to default(T), so library code receives null instead of a
    /// null-reference failure.
    /// </summary>
    public static implicit operator T(BaseArray<T> value)
    {
      if (value == null) return default(T);
      else return value.Data;
    }

    public BaseArray(T value)
    {
      Data = value;
    }

    public string ItemType { get { return GetItemType(); } }

    public string Size { get { return GetSize(); } }

    /// <summary>
    /// The text is the item type followed by the size, or the null symbol when there is no data. A
    /// 3-element real vector reads as "Real" plus the indexes built from "3".
    /// </summary>
    public string ArrayValue
    {
      get
      {
        if (Data == null) return Symbols.NullValue;
        else return ItemType + Size;
      }
    }

    public override string ToString()
    {
      // SafeToString is used because Data may be null here.
      string dataString = Analytics.Utilities.SafeToString(Data);
      return ArrayValue + Symbols.AssignmentOperator + dataString;
    }
  } // BaseArray

#endregion ARRAY_BASE_TYPES

#region ARRAY_RUNTIME_TYPES

  // This section describes the runtime new types implemented to
  // extend the language of the AnalyticsNet parser.
  // We have chosen to use aggregated names, like RealVector or ComplexMatrix
  // instead of shorter names like Vector or Matrix that would seem to express
  // them more clearly, to avoid name conflicts with other .NET and Mono libraries.
  // NOTE: The naming convention of AnalyticsNet is to start runtime types with an
  // uppercase letter, like Real or String.

#region ARRAY_CLASSES

  /// <summary>
  /// Represents a Real Vector, the simplest array type.
  /// </summary>
  public class RealVector : BaseArray<Vector<double>>
  {
    /// <summary>
    /// A null library vector maps to a null wrapper, never to a wrapper around null. The other
    /// three conversion operators follow the same rule.
    /// </summary>
    public static implicit operator RealVector(Vector<double> value)
    {
      if (value == null) return null;
      return new RealVector(value);
    }

    public RealVector(Vector<double> value) : base(value) { }

        protected override string GetItemType()
        {
            return "Real";
        }

        /// <summary>
        /// The size is one index holding the vector length, or the null symbol when there is no
        /// data.
        /// </summary>
        protected override string GetSize()
        {
            List<string> indexes = new List<string>();
            if (Data == null) indexes.Add(Symbols.NullValue);
            else indexes.Add(Data.Length.ToString());
            return Syntactic.Builder.BuildArrayIndexes(indexes);
    }
  } // RealVector

  /// <summary>
  /// Represents a Complex Vector.
  /// </summary>
  public class ComplexVector : BaseArray<Vector<Complex<double>>>
  {
    public static implicit operator ComplexVector(Vector<Complex<double>> value)
    {
      if (value == null) return null;
      return new ComplexVector(value);
    }

    public ComplexVector(Vector<Complex<double>> value) : base(value) { }

        protected override string GetItemType()
        {
            return "Complex";
        }

        protected override string GetSize()
        {
            List<string> indexes = new List<string>();
            if (Data == null) indexes.Add(Symbols.NullValue);
            else indexes.Add(Data.Length.ToString());
            return Syntactic.Builder.BuildArrayIndexes(indexes);
    }
  } // ComplexVector

  /// <summary>
  /// Represents a Real Matrix.
  /// </summary>
  public class RealMatrix : BaseArray<Matrix<double>>
  {
    public static implicit operator RealMatrix(Matrix<double> value)
    {
      if (value == null) return null;
      return new RealMatrix(value);
    }

    public RealMatrix(Matrix<double> value) : base(value) { }

        protected override string GetItemType()
        {
            return "Real";
        }

        /// <summary>
        /// The size is two indexes, rows then columns. A 2×3 matrix is built from "2" and "3".
        /// </summary>
        protected override string GetSize()
        {
            List<string> indexes = new List<string>();
            if (Data == null) indexes.Add(Symbols.NullValue);
            else
            {
                indexes.Add(Data.RowCount.ToString());
                indexes.Add(Data.ColumnCount.ToString());
            }
            return Syntactic.Builder.BuildArrayIndexes(indexes);
    }

        public override string ToString()
        {
            // SafeToString is used because Data may be null here, as in the base ToString.
            string dataString = Analytics.Utilities.SafeToString(Data);
            return ArrayValue + Symbols.AssignmentOperator + dataString;
        }
    } // RealMatrix

  /// <summary>
  /// Represents a Complex Matrix.
  /// </summary>
  public class ComplexMatrix : BaseArray<Matrix<Complex<double>>>
  {
    public static implicit operator ComplexMatrix(Matrix<Complex<double>> value)
    {
      if (value == null) return null;
      return new ComplexMatrix(value);
    }

    public ComplexMatrix(Matrix<Complex<double>> value) : base(value) { }

        protected override string GetItemType()
        {
            return "Complex";
        }

        protected override string GetSize()
        {
            List<string> indexes = new List<string>();
            if (Data == null) indexes.Add(Symbols.NullValue);
            else
            {
                indexes.Add(Data.RowCount.ToString());
                indexes.Add(Data.ColumnCount.ToString());
            }
            return Syntactic.Builder.BuildArrayIndexes(indexes);
        }

    } // ComplexMatrix

    #endregion ARRAY_CLASSES

#region TYPE_OBJECTS

  public static class Types
  {
    public static readonly Type RealType;

    public static readonly Type RealVectorType;

    // The Complex type isn't a class, but a struct, so it can't be subclassed
    // with a BaseType type. However this seems to be no real need to create
    // a ComplexType class, since there is only one complex type, while
    // there are more mathematical types of vectors and matrices.
    public static readonly Type ComplexType;

    public static readonly Type ComplexVectorType;

    public static readonly Type RealMatrixType;

    public static readonly Type ComplexMatrixType;

    /// <summary>
    /// The Type objects are set once here so that callers compare against one shared instance per
    /// runtime type.
    /// </summary>
    static Types()
    {
      RealType = typeof(double);
      RealVectorType = typeof(RealVector);
      ComplexType = typeof(Complex<double>);
      ComplexVectorType = typeof(ComplexVector);
      RealMatrixType = typeof(RealMatrix);
      ComplexMatrixType = typeof(ComplexMatrix);
    }

  } // Types
  #endregion TYPE_OBJECTS

  #endregion ARRAY_RUNTIME_TYPES

#region SCALAR_RUNTIME_TYPES

  /// <summary>
  /// Represents a Complex (Extreme.Mathematics.Complex) values.
  /// The Extreme.Mathematics.Complex is a struct and can't be subclassed from BaseType.
  /// We implement here a wrapper class for it.
  /// </summary>
  public class ComplexVariable : ScalarVariable
  {
    /// <summary>
    /// The default complex value is 0+0i.
    /// </summary>
    public override object Default()
    {
      return new Complex<double>(0, 0);
    }

    protected override Type GetValueType()
    {
      return Types.ComplexType;
    }

    protected override string TypeToString()
    {
      // BaseType was implemented with the instance of Real and Complex in mind,
      // and to have a more natural type system based normal .NET classes,
      // specifically the named convention to use the .NET name (suffixed with Type).
      // Unfortunately this won't work for complex, since it is a struct.
      // So we have to catch this special case.
      return "Complex";
    }

    public ComplexVariable(string aName, Complex<double> aValue)
      : base(aName, aValue)
    {
    }
  } // ComplexVariable

  #endregion SCALAR_RUNTIME_TYPES

  // VARIABLES
  #region ARRAY_VARIABLES

  /// <summary>
  /// Base class for variables storing arrays.
  /// In order of complexity, we have three array structures:
  /// Vector (1 dimension), Matrix (2 dimensions) and Tensor (n Dimensions).
  /// </summary>
  /// <typeparam name="T">The underlying type of the array.</typeparam>
  public abstract class BaseArrayVariable<T> : IndexedVariable where T : class
  {
    protected BaseArray<T> data;

    /// <summary>
    /// An unset array variable defaults to null, not to an empty array.
    /// </summary>
    public override object Default()
    {
      return null;
    }

    protected override object GetValue()
    {
      return data;
    }

    protected override void SetValue(object value)
    {
      if (value != null)
      {
        Type valueType = typeof(BaseArray<T>);
        Type otherType = value.GetType();
        // Only values compatible with BaseArray<T> are accepted. A mismatched type throws
        // VariableValueTypeException before data changes.
        if (!Analytics.Utilities.TypeCompatible(valueType, otherType))
        {
          throw new VariableValueTypeException(valueType, otherType);
        }
      }
      // If the value is, for example, a RealVector, data will be made up with it.
      // If it is anything else, like ComplexVector or string, data value will result null.
      // In that case, variable assignment will be successful, but data will be nothing.
      // Thus, setting value to a BaseArray always works, but setting it to anything else
      // won't work. Bottom line: we accept only the desired types, ignoring the others.
      data = value as BaseArray<T>;
    }

    protected virtual string DataTypeToString()
    {
      if (data == null) return Symbols.NullValue;
      return data.ItemType;
    }

    protected override string ValueToString()
    {
      return Analytics.Utilities.SafeToString(data);
    }

    public BaseArrayVariable(string aName, BaseArray<T> value) : base(aName, value) { }

    // Helper variable to get the value as a string on a single .NET statement/line.
    public string ValueString { get { return ValueToString(); } }

    // Helper variable to get the type as a string on a single .NET statement/line.
    public string TypeString { get { return TypeToString(); } }
  } // BaseArrayVariable

  /// <summary>
  /// Base implementation for vector variables.
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public abstract class BaseVectorVariable<T> : BaseArrayVariable<T>
    where T : class
  {
    /// <summary>
    /// Vectors take exactly one index and do not support slicing.
    /// </summary>
    protected override int GetIndexCount()
    {
      return 1;
    }

    protected override bool GetSlicingImplemented()
    {
      return false;
    }

    public BaseVectorVariable(string aName, BaseArray<T> value)
      : base(aName, value) { }
  } // BaseVectorVariable

  /// <summary>
  /// Base implementation for matrix variables.
  /// Supports slicing of the matrix by row or column.
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public abstract class BaseMatrixVariable<T> : BaseArrayVariable<T>
    where T : class
  {
    /// <summary>
    /// The vector type produced when a whole row or column is taken. Real matrices give RealVector
    /// and complex matrices give ComplexVector.
    /// </summary>
    protected abstract Type GetSlicedType();

    protected abstract object GetRow(int index);

    protected abstract object GetColumn(int index);

    protected abstract object GetBaseValue(int[] indexes);

    /// <summary>
    /// A matrix takes two indexes, row first and then column, and slicing is enabled.
    /// </summary>
    protected override int GetIndexCount()
    {
      return 2;
    }

    protected override bool GetSlicingImplemented()
    {
      return true;
    }

    public override Type GetItemType(int[] indexes)
    {
      // With no data, the element type is reported even when a slice was asked for.
      if (data == null) return BaseType;

      // A single index, or a negative second index, selects a whole row. With two indexes, a
      // negative first index selects a whole column. Both cases report the vector type given by
      // GetSlicedType.
      if (indexes.Length == 1 || indexes[1] < 0)
      {
        // If there are less than two indexes passed, or the second is negative,
        // we return the full row as a vector, so we have slicing implemented this way.
        return GetSlicedType();
      }
      else if (indexes[0] < 0)
      {
        // If the first index is negative, we return the full column as a vector,
        // that is, we have slicing implemented this way too.
        return GetSlicedType();
      }
      return BaseType;
    }

    public override object GetItemValue(int[] indexes)
    {
      // A variable with no array, or an array wrapper with no data, yields null rather than
      // throwing.
      if (data == null || data.Data == null) return null;

      object result = null;
      // If there are less than two indexes passed, or the second is negative,
      // we return the full row as a vector, so we have slicing implemented this way.
      if (indexes.Length == 1 || indexes[1] < 0)
      {
        result = GetRow(indexes[0]);
      }

      // If the first index is negative, we return the full column as a vector,
      // that is, we have slicing implemented this way too.
      if (indexes[0] < 0)
      {
        result = GetColumn(indexes[1]);
      }
      // A slice takes precedence. The scalar element is read only when neither index selects a
      // whole row or column.
      if (result != null) return result;
      return GetBaseValue(indexes);
    }

    public BaseMatrixVariable(string aName, BaseArray<T> value)
      : base(aName, value) { }
  } // BaseMatrixVariable

  /// <summary>
  /// Represents a variable of type RealVector, that is,
  /// a Vector<double>.
  /// </summary>
  public class RealVectorVariable : BaseVectorVariable<Vector<double>>
  {
    protected override Type GetBaseType()
    {
      return Types.RealType;
    }

    public override Type GetItemType(int[] indexes)
    {
      return Types.RealType;
    }

    public override object GetItemValue(int[] indexes)
    {
      // The index is passed straight to the vector, with no null or range check. An out-of-range
      // index fails inside Vector<double>.
      return data.Data[indexes[0]];
    }

    protected override Type GetValueType()
    {
      return Types.RealVectorType;
    }

    public RealVectorVariable(string aName, RealVector value)
      : base(aName, value)
    { }

    public RealVectorVariable(string aName, Vector<double> value) :
      this(aName, (RealVector)value) { }
  } // RealVectorVariable

  /// <summary>
  /// Represents a variable of type ComplexVector, that is,
  /// a Vector(Complex(double)).
  /// </summary>
  public class ComplexVectorVariable : BaseVectorVariable<Vector<Complex<double>>>
  {
    protected override Type GetBaseType()
    {
      return Types.ComplexType;
    }

    public override Type GetItemType(int[] indexes)
    {
      return Types.ComplexType;
    }

    public override object GetItemValue(int[] indexes)
    {
      return data.Data[indexes[0]];
    }
    protected override Type GetValueType()
    {
      return Types.ComplexVectorType;
    }

    public ComplexVectorVariable(string aName, ComplexVector value)
      : base(aName, value) { }

    public ComplexVectorVariable(string aName, Vector<Complex<double>> value) :
      this(aName, (ComplexVector)value) { }
  } // ComplexVectorVariable

  /// <summary>
  /// Represents a variable of type RealMatrix, that is,
  /// a Matrix&lt;double&gt;.
  /// </summary>
  public class RealMatrixVariable : BaseMatrixVariable<Matrix<double>>
  {
    protected override Type GetBaseType()
    {
      return Types.RealType;
    }

    protected override Type GetValueType()
    {
      return Types.RealMatrixType;
    }

    protected override Type GetSlicedType()
    {
      return Types.RealVectorType;
    }

    protected override object GetRow(int index)
    {
      // The row is wrapped in a new RealVector. A row with no data would still give a non-null
      // wrapper.
      return new RealVector(data.Data.Rows[index]);
    }

    protected override object GetColumn(int index)
    {
      // The explicit cast goes through the implicit operator, so a null column becomes a null
      // result. GetItemValue would then fall through to the scalar read.
      return (RealVector) data.Data.Columns[index];
    }

    protected override object GetBaseValue(int[] indexes)
    {
        // Both indexes are used as given. Reaching here means neither index was negative.
        return data.Data[indexes[0], indexes[1]];
    }

    public RealMatrixVariable(string aName, RealMatrix value)
      : base(aName, value) { }

    public RealMatrixVariable(string aName, Matrix<double> value)
      : this(aName, (RealMatrix)value)
    { }
  } // RealMatrixVariable

  /// <summary>
  /// Represents a variable of type ComplexMatrix,
  /// that is, a Matrix(Complex(double)).
  /// </summary>
  public class ComplexMatrixVariable : BaseMatrixVariable<Matrix<Complex<double>>>
  {
    protected override Type GetBaseType()
    {
      return Types.ComplexType;
    }

    protected override Type GetValueType()
    {
      return Types.ComplexMatrixType;
    }

    protected override Type GetSlicedType()
    {
      return Types.ComplexVectorType;
    }

    protected override object GetRow(int index)
    {
      return (ComplexVector)data.Data.Rows[index];
    }

    protected override object GetColumn(int index)
    {
      return (ComplexVector)data.Data.Columns[index];
    }

    protected override object GetBaseValue(int[] indexes)
    {
        return data.Data[indexes[0], indexes[1]];
    }

    public ComplexMatrixVariable(string aName, ComplexMatrix value)
      : base(aName, value) { }

    public ComplexMatrixVariable(string aName, Matrix<Complex<double>> value)
      : this(aName, (ComplexMatrix)value)
    { }
  } // ComplexMatrixVariable

  #endregion ARRAY_VARIABLES

  // SCALAR UTILITIES
  public static class Utilities
  {
    /// <summary>
    /// A character that represents the imaginary base unit.
    /// </summary>
    public static readonly char ImaginarySymbol = 'i';
    public static readonly char PlusSymbol = '+';
    public static readonly char MinusSymbol = '-';
    public static readonly char UnitSymbol  = '1';

    /// <summary>
    /// Check whether the passed string represents a complex number and return
    /// its value in an out parameter.
    /// </summary>
    /// <param name="value">The string to check for being a Complex.</param>
    /// <param name="culture">CultureInfo object for the language independence</param>
    /// <param name="x">Out parameter to return the converted complex value.</param>
    /// <returns>True if value is Complex, false otherwise.</returns>
    public static bool IsComplex(string value, CultureInfo culture, out Complex<double> x)
    {
      // x is zeroed first so the out parameter holds 0+0i on every failure path.
      x = new Complex<double>(0, 0);
      // Null or empty input returns false at once.
      bool result = value != null && value.Length >= 1;
      if (result)
      {
        // We parse the string in a very simplistic way.
        // So far only the complex unit alone is accepted,
        // otherwise the last two characters must end with 'i'.
        // The pre-imaginary character can be a digit, a '+' or a '-'.

        // First we try the simplest case: just the unit
        if (value.Length == 1)
        {
          result = value[0] == ImaginarySymbol;
          if (result)
          {
              x = new Complex<double>(0, 1);
          }
        }
        else
        {
          // Only the last two characters are examined first: the string must end in 'i' and the
          // character before it must be a digit, '+' or '-'. So "3+4i", "-i" and "2.5i" pass this
          // gate, while "3+i " with a trailing space fails here.
          char p = value[value.Length - 2];
          result = value[value.Length - 1] == ImaginarySymbol &&
            (char.IsDigit(p) || p == PlusSymbol || p == MinusSymbol);
          if (result)
          {
            // Find the most probable split point between the numbers.
            // The last '+' or '-' is taken, so "1-2i" splits at the '-', "-1+2i" at the '+', and
            // "1e+5-2i" at the '-'.
            int pos = Math.Max(value.LastIndexOf(PlusSymbol), value.LastIndexOf(MinusSymbol));
            // Reallife formats use E or e to indicate exponent value,
            // so we must check if perhaps a number contains one.
            // In that case the exponent sign is not a split point.
            int expPos;
            if (pos > 0 && Syntactic.Parser.IsExponentSign(value, pos))
            {
              expPos = pos;
              // The search restarts just before the exponent sign and looks back over expPos
              // characters, down to index 0. So "1+2e-3i" splits at index 1, not at the '-' inside
              // "2e-3".
              pos = Math.Max(value.LastIndexOf(PlusSymbol, expPos - 1, expPos),
                value.LastIndexOf(MinusSymbol, expPos - 1, expPos));
            }

            string real = "";
            string imag = "";
            // A split point at index 0 is a leading sign, not a separator. "-2i" therefore falls
            // into the else branch and becomes a pure imaginary value.
            if (pos > 0)
            {
              real = value.Substring(0, pos);
              // The imaginary part keeps its sign and drops the trailing 'i'. For "3-4i", pos is
              // 1, so real is "3" and imag is "-4".
              imag = value.Substring(pos, value.Length - pos - 1);
            }
            else
            {
              // No split point: imaginary number without real part.
              // This also the path determining unity values are taken.
              imag = value.Substring(0, value.Length - 1);
            }
            // A bare sign before 'i' stands for a coefficient of one. "2+i" gives imag "+", which
            // becomes "+1", and "-i" gives "-", which becomes "-1".
            if (imag == PlusSymbol.ToString() || imag == MinusSymbol.ToString())
            {
              // The unity value is also determined here.
              imag = imag + UnitSymbol;
            }
            double realValue = 0;
            double imagValue = 0;

            // Finally, check each part for validity.
            imag = imag.Trim();
            // Inner spaces are removed from the imaginary part only. The real part is trimmed at
            // its ends, so a space inside it still depends on IsReal.
            imag = imag.Replace(" ", "");
            real = real.Trim();
            result = Syntactic.Parser.IsReal(imag, culture, out imagValue);
            if (result)
            {
              // An empty real part is left at zero rather than parsed. This lets pure imaginary
              // input such as "4i" succeed.
              if (!string.IsNullOrEmpty(real))
              {
                result = Syntactic.Parser.IsReal(real, culture, out realValue);
              }
              if (result)
              {
                x = new Complex<double>(realValue, imagValue);
              }
            }
          }
        }
      }
      return result;
    } // IsComplex
  } // Utilities

  // OPERATIONS

  public static class Operations
  {
    public static RealVector CreateRealVector(Vector<double> a)
    {
      return new RealVector(a);
    }

    public static ComplexVector CreateComplexVector(Vector<Complex<double>> a)
    {
      return new ComplexVector(a);
    }

    public static RealMatrix CreateRealMatrix(Matrix<double> a)
    {
      return new RealMatrix(a);
    }

    public static ComplexMatrix CreateComplexMatrix(Matrix<Complex<double>> a)
    {
      return new ComplexMatrix(a);
    }
  } // Operations

#region Operators
#region FUNCTION_REGISTRATION

  public abstract class Registrator
  {
    public abstract void Register(OperationSet target);

    public static void RegisterOperator(Type oClass, OperationSet target)
    {
      Operators.Operator o;
      // The result of the "as" cast is added without a check. A class that is not an Operator is
      // added as null.
      o = ClassFinder.InstantiateClass(oClass) as Operators.Operator;
      target.Operators.Add(o);
    }
    public static void RegisterFunction(Type fClass, OperationSet target)
    {
      Functions.Function f;
      f = ClassFinder.InstantiateClass(fClass) as Functions.Function;
      target.Functions.Add(f);
    }

    /// <summary>
    /// This wraps a library-level operation as an operator on BaseArray wrappers: it unwraps with
    /// .Data, applies the operation, then rewraps through create. The operand is dereferenced
    /// without a null check.
    /// </summary>
    public static void RegisterUnary<IT, RT>
      (OperatorType t, Unary<IT, RT> operation, Create<RT> create, OperationSet target)
    {
        Operators.GenericRuntimeUnaryOperator<BaseArray<IT>, BaseArray<RT>> uop;
        uop = new Operators.GenericRuntimeUnaryOperator<BaseArray<IT>, BaseArray<RT>>
            (t,
            delegate(BaseArray<IT> x)
            {
                return create(operation(x.Data));
            });
                target.Operators.Add(uop);
        }

    public static void RegisterBinary<IT1, IT2, RT>
      (OperatorType t, Binary<IT1, IT2, RT> operation, Create<RT> create, OperationSet target)
    {
      Operators.GenericRuntimeBinaryOperator<BaseArray<IT1>, BaseArray<IT2>, BaseArray<RT>> bop;
      bop = new Operators.GenericRuntimeBinaryOperator<BaseArray<IT1>, BaseArray<IT2>, BaseArray<RT>>
        (t,
        delegate(BaseArray<IT1> x, BaseArray<IT2> y) {
          return create(operation(x.Data, y.Data));
        });
      target.Operators.Add(bop);
    }

    /// <summary>
    /// Here the first operand is a plain scalar and only the second is an array wrapper.
    /// RegisterBinary2Scalar is the mirror image.
    /// </summary>
    public static void RegisterBinary1Scalar<IT1, IT2, RT>
      (OperatorType t, Binary<IT1, IT2, RT> operation, Create<RT> create, OperationSet target)
    {
      Operators.GenericRuntimeBinaryOperator<IT1, BaseArray<IT2>, BaseArray<RT>> bop;
      bop = new Operators.GenericRuntimeBinaryOperator<IT1, BaseArray<IT2>, BaseArray<RT>>
        (t,
        delegate(IT1 x, BaseArray<IT2> y) {
          return create(operation(x, y.Data));
        });
      target.Operators.Add(bop);
    }

    public static void RegisterBinary2Scalar<IT1, IT2, RT>
      (OperatorType t, Binary<IT1, IT2, RT> operation, Create<RT> create, OperationSet target)
    {
      Operators.GenericRuntimeBinaryOperator<BaseArray<IT1>, IT2, BaseArray<RT>> bop;
      bop = new Operators.GenericRuntimeBinaryOperator<BaseArray<IT1>, IT2, BaseArray<RT>>
        (t,
        delegate(BaseArray<IT1> x, IT2 y) {
          return create(operation(x.Data, y));
        });
      target.Operators.Add(bop);
    }

    public static void RegisterSimple<IT, RT>
      (string aName, Unary<IT, RT> func, Create<RT> create, OperationSet target)
    {
      RuntimeSimpleFunction<IT, RT> f = new RuntimeSimpleFunction<IT, RT>(aName, func, create);
      target.Functions.Add(f);
    }

    public static void RegisterBinary<IT1, IT2, RT>
      (string aName, Binary<IT1, IT2, RT> func, Create<RT> create, OperationSet target)
    {
      RuntimeBinaryFunction<IT1, IT2, RT> f = new RuntimeBinaryFunction<IT1, IT2, RT>(aName, func, create);
      target.Functions.Add(f);
    }

    public static void RegisterParametric<PT, AT, RT>
      (string aName, Binary<PT, AT, RT> func, Create<RT> create, OperationSet target)
    {
      RuntimeParametricFunction<PT, AT, RT> f = new RuntimeParametricFunction<PT, AT, RT>(aName, func, create);
      target.Functions.Add(f);
    }

    public static void RegisterScalarParametric<PT, AT, RT>
      (string aName, Binary<PT, AT, RT> func, Create<RT> create, OperationSet target)
    {
      RuntimeScalarParametricFunction<PT, AT, RT> f = new RuntimeScalarParametricFunction<PT, AT, RT>(aName, func, create);
      target.Functions.Add(f);
    }
  }

#endregion FUNCTION_REGISTRATION
#region FUNCTIONS

  /// <summary>
  /// Base class for all single argument structured (array) functions.
  /// </summary>
  /// <typeparam name="IT">IT - Input Type, the type of the function argument.</typeparam>
  /// <typeparam name="RT">RT - Return Type, the type of the value function returns.</typeparam>
  public abstract class SimpleFunction<IT, RT> : Functions.GenericSimpleFunction<BaseArray<IT>, BaseArray<RT>>
  {
      protected abstract Unary<IT, RT> GetFunc();

      protected abstract Create<RT> GetCreate();

      protected override BaseArray<RT> Func(BaseArray<IT> x)
      {
          // The function is applied to the unwrapped data, and create rewraps the result into the
          // matching array type. The wrapper argument is not checked for null.
          return GetCreate()(GetFunc()(x.Data));
      }
  }

  /// <summary>
  /// Base class for two variable structured (array) functions.
  /// </summary>
  /// <typeparam name="IT1">IT1 - Input Type, the type of the first function argument.</typeparam>
  /// <typeparam name="IT2">IT2 - Input Type, the type of the second function argument.</typeparam>
  /// <typeparam name="RT">RT - Return Type, the type of the value function returns.</typeparam>
  public abstract class BinaryFunction<IT1, IT2, RT> :
    Functions.GenericBinaryFunction<BaseArray<IT1>, BaseArray<IT2>, BaseArray<RT>>
  {
      protected abstract Binary<IT1, IT2, RT> GetFunc();

      protected abstract Create<RT> GetCreate();

      protected override BaseArray<RT> Func(BaseArray<IT1> x1, BaseArray<IT2> x2)
      {
          return GetCreate()(GetFunc()(x1.Data, x2.Data));
      }
  }

  /// <summary>
  /// Base class for parametric structured (array) functions.
  /// </summary>
  /// <typeparam name="PT">PT - Parameter Types, the type of the function parameter(s).</typeparam>
  /// <typeparam name="AT">AT - Argument Type, the type of the function argument</typeparam>
  /// <typeparam name="RT">RT - Return Type, the type of the value function returns.</typeparam>
  public abstract class ParametricFunction<PT, AT, RT> :
    Functions.GenericParametricFunction<BaseArray<PT>, BaseArray<AT>, BaseArray<RT>>
  {
      protected abstract Binary<PT, AT, RT> GetFunc();

      protected abstract Create<RT> GetCreate();

      protected override BaseArray<RT> Func(BaseArray<PT> p, BaseArray<AT> x)
      {
          return GetCreate()(GetFunc()(p.Data, x.Data));
      }
  }

  /// <summary>
  /// Base class for scalar parametric structured (array) functions.
  /// </summary>
  /// <typeparam name="PT">PT - Parameter Types, the type of the function parameter(s).</typeparam>
  /// <typeparam name="AT">AT - Argument Type, the type of the function argument</typeparam>
  /// <typeparam name="RT">RT - Return Type, the type of the value function returns.</typeparam>
  public abstract class ScalarParametricFunction<PT, AT, RT> :
    Functions.GenericParametricFunction<PT, BaseArray<AT>, BaseArray<RT>>
  {
      protected abstract Binary<PT, AT, RT> GetFunc();

      protected abstract Create<RT> GetCreate();

      protected override BaseArray<RT> Func(PT p, BaseArray<AT> x)
      {
          return GetCreate()(GetFunc()(p, x.Data));
      }
  }

  /// <summary>
  /// Simple vector function, like the Sinh hyperbolic function.
  /// It gets a Real.Vector argument and a Real.Vector value.
  /// </summary>
  public abstract class SimpleRealVectorFunction :
      SimpleFunction<Vector<double>, Vector<double>>
  {
      protected override Create<Vector<double>> GetCreate()
      {
          return Operations.CreateRealVector;
      }
  }

  /// <summary>
  /// Simple matrix function. It gets a Real.Matrix argument
  /// and a Real.Matrix value.
  /// </summary>
  public abstract class SimpleRealMatrixFunction :
      SimpleFunction<Matrix<double>, Matrix<double>>
  {
      protected override Create<Matrix<double>> GetCreate()
      {
          return Operations.CreateRealMatrix;
      }
  }

  /// <summary>
  /// Simple vector function, like the Conj (complex conjugates) function.
  /// It gets a Complex.Vector argument and a Complex.Vector value.
  /// </summary>
  public abstract class SimpleComplexVectorFunction :
    SimpleFunction<Vector<Complex<double>>, Vector<Complex<double>>>
  {
      protected override Create<Vector<Complex<double>>> GetCreate()
      {
          return Operations.CreateComplexVector;
      }
  }

  /// <summary>
  /// Simple matrix function, like the Csqrt (square root) function.
  /// It gets a Complex.Matrix argument and a Complex.Matrix value.
  /// </summary>
  public abstract class SimpleComplexMatrixFunction :
    SimpleFunction<Matrix<Complex<double>>, Matrix<Complex<double>>>
  {
      protected override Create<Matrix<Complex<double>>> GetCreate()
      {
          return Operations.CreateComplexMatrix;
      }
  }

  /// <summary>
  /// A general simple runtime ArrayFunction class.
  /// </summary>
  /// <typeparam name="IT">IT - Input Type, the type of the function argument.</typeparam>
  /// <typeparam name="RT">RT - Return Type, the type of the value function returns.</typeparam>
  public class RuntimeSimpleFunction <IT, RT> : SimpleFunction<IT, RT>
  {
    protected string name;
    protected Unary<IT, RT> ufunc;
    protected Create<RT> rcreate;

    protected override string GetName() { return name; }

    protected override Unary<IT, RT> GetFunc() { return ufunc; }

    protected override Create<RT> GetCreate() { return rcreate; }

    public RuntimeSimpleFunction(string aName, Unary<IT, RT> f, Create<RT> create) {
      name = aName;
      ufunc = f;
      rcreate = create;
    }
  } // RuntimeSimpleFunction

  /// <summary>
  /// A general runtime binary ArrayFunction class.
  /// </summary>
  /// <typeparam name="IT1">IT1 - Input Type, the type of the first function argument.</typeparam>
  /// <typeparam name="IT2">IT2 - Input Type, the type of the second function argument.</typeparam>
  /// <typeparam name="RT">RT - Return Type, the type of the value function returns.</typeparam>
  public class RuntimeBinaryFunction<IT1, IT2, RT> : BinaryFunction<IT1, IT2, RT>
  {
    protected string name;
    protected Binary<IT1, IT2, RT> bfunc;
    protected Create<RT> rcreate;

    protected override string GetName() { return name; }

    protected override Binary<IT1, IT2, RT> GetFunc() { return bfunc; }

    protected override Create<RT> GetCreate() { return rcreate; }

    public RuntimeBinaryFunction(string aName, Binary<IT1, IT2, RT> f, Create<RT> create) {
      name = aName;
      bfunc = f;
      rcreate = create;
    }
  } // RuntimeBinaryFunction

  /// <summary>
  /// A general runtime parametric ArrayFunction class.
  /// </summary>
  /// <typeparam name="PT">PT - Parameter Types, the type of the function parameter(s).</typeparam>
  /// <typeparam name="AT">AT - Argument Type, the type of the function argument</typeparam>
  /// <typeparam name="RT">RT - Return Type, the type of the value function returns.</typeparam>
  public class RuntimeParametricFunction<PT, AT, RT> :
    ParametricFunction<PT, AT, RT>
  {
    protected string name;
    protected Binary<PT, AT, RT> pfunc;
    protected Create<RT> rcreate;

    protected override string GetName() { return name; }

    protected override Binary<PT, AT, RT> GetFunc() { return pfunc; }

    protected override Create<RT> GetCreate() { return rcreate; }

    public RuntimeParametricFunction(string aName, Binary<PT, AT, RT> f, Create<RT> create) {
      name = aName;
      pfunc = f;
      rcreate = create;
    }
  } // RuntimeParametricFunction

  /// <summary>
  /// A general runtime parametric scalar ArrayFunction class.
  /// </summary>
  /// <typeparam name="PT">PT - Parameter Types, the type of the function parameter(s).</typeparam>
  /// <typeparam name="AT">AT - Argument Type, the type of the function argument</typeparam>
  /// <typeparam name="RT">RT - Return Type, the type of the value function returns.</typeparam>
  public class RuntimeScalarParametricFunction<PT, AT, RT> :
    ScalarParametricFunction<PT, AT, RT>
  {
    protected string name;
    protected Binary<PT, AT, RT> pfunc;
    protected Create<RT> rcreate;

    protected override string GetName() { return name; }

    protected override Binary<PT, AT, RT> GetFunc() { return pfunc; }

    protected override Create<RT> GetCreate() { return rcreate; }

    public RuntimeScalarParametricFunction(string aName, Binary<PT, AT, RT> f, Create<RT> create) {
      name = aName;
      pfunc = f;
      rcreate = create;
    }
  } // RuntimeScalarParametricFunction

#endregion FUNCTIONS

#endregion Operators

  /// <summary>
  /// This is the two-argument operation shape shared by binary operators, binary functions and
  /// parametric functions.
  /// </summary>
  public delegate RT Binary<IT1, IT2, RT>(IT1 x1, IT2 x2);

#region TRANSLATION

  /// <summary>
  /// Base class for translators. It offers static helpers to create
  /// scalar and vector variables, to assign their values and to check
  /// the return type of formulas.
  /// </summary>
  public abstract class BaseTranslator : Translator
  {
    public static void CreateScalarVariables(BaseTranslator translator, string[] vNames)
    {
      int length = Analytics.Utilities.SafeArrayLength(vNames);
      // At least one name is required, and a null array counts as empty. Each name becomes a
      // RealVariable.
      if (length == 0) throw new ArgumentException("Empty variable names.");
      for (int i = 0; i < length; i++)
      {
        Variable v = new RealVariable(vNames[i]);
        translator.Add(v);
      }
    }

    public static void  CreateVectorVariable(BaseTranslator translator, string[] vNames)
    {
      int length = Analytics.Utilities.SafeArrayLength(vNames);
      // Exactly one name is required, because the whole input maps to a single vector variable.
      if (length != 1)
      {
        throw new ArgumentException("Vector variable names",
          new ArgumentCountException(1, length));
      }
      // The variable starts as a zero-length real vector. Assignment later replaces it with the
      // full vector.
      RealVectorVariable v = new RealVectorVariable(vNames[0],
        new RealVector(Vector.Create<double>(0)));
      translator.Add(v);
    }

    public static void CreateVariables(BaseTranslator translator,
      string[] vNames, ValueType vType)
    {
      switch(vType)
      {
        case ValueType.Scalar: CreateScalarVariables(translator, vNames); break;
        case ValueType.Vector: CreateVectorVariable(translator, vNames); break;
        default: throw new ArgumentException
          ("Unsupported variable value type " + vType.ToString());
      }
    }

    public static void AssignVectorVariableValues(BaseTranslator translator,
      Vector<double> vValues, string[] vNames)
    {
      // Only the first name is used. The whole vector is assigned to that one variable.
      Variable v = translator.Variables[vNames[0]];
      v.Value = new RealVector(vValues);
    }

    public static void AssignScalarVariableValues(BaseTranslator translator,
      Vector<double> vValues, string[] vNames)
    {
      // The names and values are paired by position. vValues must hold at least as many entries as
      // there are names.
      for (int i = 0, l = vNames.Length; i < l; i++)
      {
        Variable v = translator.Variables[vNames[i]];
        v.Value = vValues[i];
      }
    }

    public static void AssignVariableValues(BaseTranslator translator,
      Vector<double> vValues, string[] vNames, ValueType vType)
    {
      switch(vType)
      {
        case ValueType.Scalar: AssignScalarVariableValues
          (translator, vValues, vNames); break;
        case ValueType.Vector: AssignVectorVariableValues
          (translator, vValues, vNames); break;
        default: throw new ArgumentException
          ("Unsupported variable value type " + vType.ToString());
      }
    }

    public static void CheckScalarFunctionReturn(Analytics.Formulae.Formula formula)
    {
      Type rType = formula.ResultType;
      // The formula's result type must be compatible with Real. Otherwise the ArgumentException
      // carries the expected and actual types as its inner exception.
      if (!Analytics.Utilities.TypeCompatible(Types.RealType, rType))
      {
        throw new ArgumentException("Function must return Real type.",
          new ArgumentTypeException(Types.RealType, rType));
      }
    }

    public static void CheckVectorFunctionReturn(Analytics.Formulae.Formula f)
    {
      Type rType = f.ResultType;
      // The same check as for scalars, but against RealVector.
      if (!Analytics.Utilities.TypeCompatible(Types.RealVectorType, rType))
      {
        throw new ArgumentException("Function must return Real Vector type.",
          new ArgumentTypeException(Types.RealVectorType, rType));
      }
    }

    public static void CheckFunctionReturn(Formula f, ValueType rType)
    {
      switch(rType)
      {
        case ValueType.Scalar: CheckScalarFunctionReturn(f); break;
        case ValueType.Vector: CheckVectorFunctionReturn(f); break;
        default: throw new ArgumentException
          ("Unsupported function return type " + rType.ToString());
      }
    }
  }

#endregion TRANSLATION

} // ExtremeAnalytics
