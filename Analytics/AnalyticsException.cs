/*
 * Defines an exception hierarchy rooted at the abstract AnalyticsException. Each constructor
 * builds its whole message inside the base-constructor call, mostly from Messages templates. None
 * stores extra state except SyntaxException, which keeps its SyntaxError. WrongArgumentException
 * appends an expected/got clause to a caption, and the count and type subclasses feed their values
 * into it. DerivativeException groups the derivative failures. FunctionDerivativeException.Create
 * renders a function signature through Syntactic.Builder before formatting it. Values are turned
 * into text with SafeToString or GetTypeName, though several constructors concatenate raw strings
 * directly.
 */
using System;
using System.Collections.Generic;

namespace Analytics
{
	/// <summary>
	/// Base Exception class for exceptions thrown by Analytics for .NET.
	/// </summary>
	public abstract class AnalyticsException : Exception
	{
		/// <summary>
		/// The message passes straight to Exception; derived types only shape the string.
		/// </summary>
		public AnalyticsException(string message) : base(message)
		{
		}
	}

	#region Exceptions for arguments check

	/// <summary>
	/// Represents errors that occur when received argument does not have the expected type.
	/// </summary>
	public class WrongArgumentException : AnalyticsException
	{
		/// <summary>
		/// The caption, a space, then the expected/got clause; both objects go through
		/// SafeToString, so boxed counts and Type values render as text.
		/// </summary>
		public WrongArgumentException(string message, object expected, object got) : base(message + @" " + String.Format(Messages.ExpectedGotFormat, expected.SafeToString(), got.SafeToString()))
		{
		}
	}
	/// <summary>
	/// Represents errors that occur when require that argument is not null and null value is processed.
	/// </summary>
	public class NULLArgumentException : AnalyticsException
	{
		/// <summary>
		/// The fixed not-allowed caption comes first, followed by the method and argument names
		/// filled into MethodArgumentFormat.
		/// </summary>
		public NULLArgumentException(string method, string argument) : base(Messages.NullArgumentNotAllowedError + " " + String.Format(Messages.MethodArgumentFormat, method.SafeToString(), argument.SafeToString()))
		{
		}

	}
	/// <summary>
	/// Exception thrown when operation is not applicable on some entity.
	/// </summary>
	public class OperationNotApplicableException : AnalyticsException
	{
		/// <summary>
		/// Both the operation and the data are rendered with SafeToString before formatting.
		/// </summary>
		public OperationNotApplicableException(object operation, object data) : base(String.Format(Messages.OperationNotApplicableFormat, operation.SafeToString(), data.SafeToString()))
		{
		}
	}
	/// <summary>
	/// Exception thrown when function requires variable or expression that cast to non-negative integer value.
	/// </summary>
	public class IntegerValueException : AnalyticsException
	{
		/// <summary>
		/// The operation string is inserted as given, without SafeToString.
		/// </summary>
		public IntegerValueException(string operation) : base(String.Format(Messages.ValueIntegerErrorFormat, operation))
		{
		}
	}
	/// <summary>
	/// Exception thrown when function requires variable or expression that cast to non-negative value.
	/// </summary>
	public class NonnegativeValueException : AnalyticsException
	{
		public NonnegativeValueException(string operation) : base(String.Format(Messages.ValueNonnegativeErrorFormat, operation))
		{
		}
	}
	/// <summary>
	/// Exception thrown when name of internal is used or it is not valid.
	/// </summary>
	public class InvalidNameException : AnalyticsException
	{
		/// <summary>
		/// The name goes through SafeToString before it is formatted.
		/// </summary>
		public InvalidNameException(string name) : base(String.Format(Messages.InvalidNameFormat, name.SafeToString()))
		{
		}
	}
	/// <summary>
	/// Exception thrown when type of variable value is not valid.
	/// </summary>
	public class VariableValueTypeException : WrongArgumentException
	{
		/// <summary>
		/// The expected Type is passed as an object and rendered by SafeToString, whereas
		/// IndexTypeException converts with GetTypeName first.
		/// </summary>
		public VariableValueTypeException(Type expected, object got) : base(Messages.VariableValueTypeError, expected, got)
		{
		}
	}
	/// <summary>
	/// Exception thrown when number of passed indexes does not match to the rank of indexed matrix.
	/// </summary>
	public class IndexCountException : WrongArgumentException
	{
		/// <summary>
		/// Both ints are boxed as objects, so for expected 2 and got 3 the clause receives the text
		/// of 2 and 3.
		/// </summary>
		public IndexCountException(int expected, int got) : base(Messages.IndexCountError, expected, got)
		{
		}
	}
	/// <summary>
	/// Exception thrown when type of passed index does not have the expected value.
	/// </summary>
	public class IndexTypeException : WrongArgumentException
	{
		/// <summary>
		/// Both types are converted with GetTypeName before the base call, so the clause shows
		/// those names.
		/// </summary>
		public IndexTypeException(Type expected, Type got) : base(Messages.IndexTypeError, expected.GetTypeName(), got.GetTypeName())
		{
		}
	}
	/// <summary>
	/// Exception thrown when specified index has an invalid value.
	/// </summary>
	public class IndexValueException : AnalyticsException
	{
		/// <summary>
		/// Takes no arguments, so the message is the fixed IndexValueError text.
		/// </summary>
		public IndexValueException() : base(Messages.IndexValueError)
		{
		}
	}
	/// <summary>
	/// Exception thrown when number of passed parameters does not match to the required number of parameters.
	/// </summary>
	public class ParameterCountException: WrongArgumentException
	{
		public ParameterCountException(int expected, int got) : base(Messages.ParameterCountError, expected, got)
		{
		}
	}
	/// <summary>
	/// Exception thrown when type of passed parameter is not valid.
	/// </summary>
	public class ParameterTypeException : WrongArgumentException
	{
		/// <summary>
		/// Uses the same ArgumentTypeError caption as ArgumentTypeException; this one converts the
		/// types with GetTypeName first.
		/// </summary>
		public ParameterTypeException(Type expected, Type got) : base(Messages.ArgumentTypeError, expected.GetTypeName(), got.GetTypeName())
		{
		}
	}
	
	/// <summary>
	/// Exception thrown when number of passed arguments does not match to the required number of arguments.
	/// </summary>
	public class ArgumentCountException: WrongArgumentException
	{
		public ArgumentCountException(int expected, int got) : base(Messages.ArgumentCountError, expected, got)
		{
		}
	}
	/// <summary>
	/// Exception thrown when type of passed argument is not valid.
	/// </summary>
	public class ArgumentTypeException : WrongArgumentException
	{
		public ArgumentTypeException(Type expected, Type got) : base(Messages.ArgumentTypeError, expected, got)
		{
		}
	}

	/// <summary>
	/// Exception thrown when number of passed operands does not match to the required number of operands.
	/// </summary>
	public class OperandCountException: WrongArgumentException
	{
		public OperandCountException(int expected, int got) : base(Messages.OperandCountError, expected, got)
		{
		}
	}
	/// <summary>
	/// exception thrown when unknown literal is passed to the Builder.
	/// </summary>
	public class UnknownLiteralException : AnalyticsException
	{
		/// <summary>
		/// The value is concatenated inside quotes with a closing period; string concatenation
		/// turns a null value into empty quotes.
		/// </summary>
		public UnknownLiteralException(string value) : base(Messages.UnknownLiteralError + @" '" + value  + @"'.")
		{
		}
	}
	/// <summary>
	/// Exception thrown when unknown expression is passed to the Builder.
	/// </summary>
	public class UnknownExpressionException : AnalyticsException
	{
		public UnknownExpressionException(string value) : base(String.Format(Messages.UnknownExpressionFormat, value))
		{
		}
	}
	/// <summary>
	/// Exception thrown when built expression is model for unknown expression type.
	/// </summary>
	public class UnsupportedExpressionTypeException : AnalyticsException
	{
		/// <summary>
		/// Chosen when the argument is statically a Type; the name comes from GetTypeName.
		/// </summary>
		public UnsupportedExpressionTypeException(Type t) : base(Messages.UnsupportedExpressionTypeError + @" '" + t.GetTypeName() + @"'.")
		{
		}

		/// <summary>
		/// Any other argument is rendered with SafeToString.
		/// </summary>
		public UnsupportedExpressionTypeException(object t) : base(Messages.UnsupportedExpressionTypeError + @" '" + t.SafeToString() + @"'.")
		{
		}
	}
	/// <summary>
	/// Exception thrown when built expression model variable that is defined and specified name is not found.
	/// </summary>
	public class VariableNotFoundException : AnalyticsException
	{
		/// <summary>
		/// Same quoted-suffix pattern as UnknownLiteralException, using the raw name.
		/// </summary>
		public VariableNotFoundException(string name) : base(Messages.VariableNotFoundError + @" '" + name + @"'.")
		{
		}
	}
	/// <summary>
	/// Exception thrown when built expression model operator that is undefined.
	/// </summary>
	public class UnknownOperatorException : AnalyticsException
	{
		public UnknownOperatorException(string sign) : base(Messages.UnknownOperatorError + @" '" + sign + "'.")
		{
		}
	}
	/// <summary>
	/// Exception thrown when built expression model unary operator and corresponding operator for specified argument type is not defined.
	/// </summary>
	public class UnaryOperatorNotFoundException : AnalyticsException
	{
		/// <summary>
		/// The sign and the operand's type name fill UnaryOperatorNotFoundFormat.
		/// </summary>
		public UnaryOperatorNotFoundException(string sign, Type opnd) : base(String.Format(Messages.UnaryOperatorNotFoundFormat, sign, opnd.GetTypeName()))
		{
		}
	}
	/// <summary>
	/// Exception thrown when built expression model binary operator and corresponding operator for specified argument types is not defined.
	/// </summary>
	public class BinaryOperatorNotFoundException : AnalyticsException
	{
		/// <summary>
		/// Like the unary form, but with both operand type names in order.
		/// </summary>
		public BinaryOperatorNotFoundException(string sign, Type opnd1, Type opnd2) : base(String.Format(Messages.BinaryOperatorNotFoundFormat, sign, opnd1.GetTypeName(), opnd2.GetTypeName()))
		{

		}
	}
	/// <summary>
	/// Exception thrown when built expression models a function call that is not defined.
	/// </summary>
	public class FunctionNotFoundException : AnalyticsException
	{
		/// <summary>
		/// The signature string is quoted after the caption without conversion.
		/// </summary>
		public FunctionNotFoundException(string signature) : base(Messages.FunctionNotFoundError + " '" + signature + "'.")
		{
	
		}
	}
	/// <summary>
	/// Exception thrown when slicing is requested, but it is not implemented.
	/// </summary>
	public class SlicingNotImplementedException : AnalyticsException
	{
		/// <summary>
		/// The name is inserted unconverted into SlicingNotImplementedFormat.
		/// </summary>
		public SlicingNotImplementedException(string name) : base(String.Format(Messages.SlicingNotImplementedFormat, name))
		{
		}
	}
	#endregion

	#region Exceptions related to Syntax
	/// <summary>
	/// Syntax exception.
	/// </summary>
	public class SyntaxException : AnalyticsException
	{
		/// <summary>
		/// Protected so derived syntax exceptions can read or set it.
		/// </summary>
		protected SyntaxError error;

		/// <summary>
		/// The message comes from e.Description, and the whole error stays available through Error.
		/// </summary>
		public SyntaxException(SyntaxError e) : base(e.Description)
		{
			this.error = e;
		}

		public SyntaxError Error { get { return this.error; } }
	}
	#endregion

	#region Exceptions related to derivative operations
	/// <summary>
	/// Base class for the exceptions thrown when derivative operation is not supported.
	/// </summary>
	public class DerivativeException : AnalyticsException
	{
		/// <summary>
		/// A shared base lets callers catch every derivative failure with one handler.
		/// </summary>
		public DerivativeException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// Exception thrown when the derivative of operator is not supported.
	/// </summary>
	public class OperatorDerivativeException : DerivativeException
	{
		/// <summary>
		/// The message shows the operator's sign from GetOperatorSign, not the enum member name.
		/// </summary>
		public OperatorDerivativeException(OperatorType t) : base(String.Format(Messages.OperatorDerivativeNotDefinedFormat, t.GetOperatorSign()))
		{
		}
	}
	/// <summary>
	/// Exception thrown when the derivative of arithmetic operator is not supported.
	/// </summary>
	public class OperationsDerivativeException : DerivativeException
	{
		/// <summary>
		/// The operation enum value is rendered with SafeToString.
		/// </summary>
		public OperationsDerivativeException(BinaryOperationType t) : base(String.Format(Messages.OperationsDerivativeNotDefinedFormat, t.SafeToString()))
		{
		}
	}
	/// <summary>
	/// Exception thrown when the derivative of function is not supported.
	/// </summary>
	public class FunctionDerivativeException : DerivativeException
	{
		public FunctionDerivativeException(string message) : base(message)
		{
		}

		/// <summary>
		/// Builds the exception from a rendered signature rather than a ready message.
		/// </summary>
		public static FunctionDerivativeException Create(string func, int pcount, int acount)
		{
			List<string> prms = null, args = null;
			string fname;
			// A count becomes a one-element list only when it is positive; zero or a negative
			// count leaves the list null. For Create("f", 2, 0), BuildFunction receives ["2"] and
			// null.
			if (pcount > 0) prms = new List<string>(new string[] { pcount.ToString() });
			if (acount > 0) args = new List<string>(new string[] { acount.ToString() });
			fname = Syntactic.Builder.BuildFunction(func, prms, args);
			// The rendered signature is then placed into FunctionDerivativeNotDefinedFormat.
			fname = String.Format(Messages.FunctionDerivativeNotDefinedFormat, fname);
			return new FunctionDerivativeException(fname);
		}
	}
	/// <summary>
	/// Exception thrown when the derivative of function by its parameter is not supported.
	/// </summary>
	public class FunctionDerivativeParameterException : DerivativeException
	{
		/// <summary>
		/// The function name is placed into FunctionDerivativeParameterNoDependencyFormat as given.
		/// </summary>
		public FunctionDerivativeParameterException(string fName) : base(String.Format(Messages.FunctionDerivativeParameterNoDependencyFormat, fName) )
		{
		}
	}
	#endregion
}
