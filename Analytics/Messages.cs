/*
 * Plain English captions and formats of the library's messages; a format's placeholders are
 * filled by its caller in the order the caller passes its values.
 */
namespace Analytics
{
	/// <summary>
	/// Library messages.
	/// </summary>
	public static class Messages
	{
		#region Arguments
		/// <summary>
		/// {0} takes the expected value and {1} the actual one; filled with 2 and 3 the message
		/// reads "Expected 2, got 3."
		/// </summary>
		public const string ExpectedGotFormat = "Expected {0}, got {1}.";
		public const string NullArgumentNotAllowedError = "A null argument is not allowed.";
		public const string MethodArgumentFormat = "Method '{0}', argument '{1}'.";
		public const string OperationNotApplicableFormat = "Operation '{0}' is not applicable to '{1}'.";
		/// <summary>
		/// {0} takes the name of the value being checked, as in the whole-number check on indexes.
		/// </summary>
		public const string ValueIntegerErrorFormat = "The value of '{0}' must be a whole number.";
		public const string ValueNonnegativeErrorFormat = "The value of '{0}' must not be negative.";
		public const string InvalidNameFormat = "Invalid name '{0}'.";
		public const string VariableValueTypeError = "Wrong type of variable value.";
		public const string IndexCountError = "Wrong number of indexes.";
		public const string IndexTypeError = "Wrong type of index.";
		public const string IndexValueError = "Wrong index value.";
		public const string ParameterCountError = "Wrong number of parameters.";
		public const string ArgumentTypeError = "Wrong type of argument.";
		public const string ArgumentCountError = "Wrong number of arguments.";
		public const string OperandCountError = "Wrong number of operands.";
		#endregion

		#region Expressions
		/// <summary>
		/// These captions carry no placeholders, so they read the same wherever they are raised.
		/// </summary>
		public const string UnknownLiteralError = "Unknown literal";
		public const string UnknownExpressionFormat = "Unknown expression '{0}'.";
		public const string UnsupportedExpressionTypeError = "Unsupported expression type";
		public const string VariableNotFoundError = "Variable not found";
		public const string UnknownOperatorError = "Unknown operator";
		/// <summary>
		/// {0} takes the operator and {1} the operand type; the binary form below adds {2} for the
		/// second operand's type.
		/// </summary>
		public const string UnaryOperatorNotFoundFormat = "Unary operator '{0}' not found for an operand of type {1}.";
		public const string BinaryOperatorNotFoundFormat = "Binary operator '{0}' not found for operands of types {1} and {2}.";
		public const string FunctionNotFoundError = "Function not found";
		public const string SlicingNotImplementedFormat = "Slicing is not implemented for '{0}'.";
		#endregion

		#region Syntax
		/// <summary>
		/// {0} takes the expression text in which the missing operand or bracket was found.
		/// </summary>
		public const string EmptyExpressionFormat = "An operand is missing in '{0}'.";
		public const string UnbalancedBracketsFormat = "Unbalanced brackets in '{0}'.";
		#endregion

		#region Derivatives
		/// <summary>
		/// {0} takes the operator's symbol or name.
		/// </summary>
		public const string OperatorDerivativeNotDefinedFormat = "The derivative of operator '{0}' is not defined.";
		public const string OperationsDerivativeNotDefinedFormat = "The derivative of {0} operations is not defined.";
		public const string FunctionDerivativeNotDefinedFormat = "The derivative of function '{0}' is not defined.";
		/// <summary>
		/// The parameters meant here are those that parametric functions such as log, root and pow
		/// take in square brackets, as in log[2](x).
		/// </summary>
		public const string FunctionDerivativeParameterNoDependencyFormat = "The parameters of function '{0}' must not depend on the variable.";
		#endregion
	}
}
