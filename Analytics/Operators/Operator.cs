/*
 * Defines the operator hierarchy in layers. Operator offers an untyped Calculate over an object
 * array and derives arity, position and sign from its OperatorType through Utilities.
 * BinaryOperator takes the first two array entries and formats a definition string.
 * GenericBinaryOperator casts those entries to its type arguments, calls a strongly typed
 * TypedOperation, and reports the type arguments as the operand and return types. A concrete
 * operator therefore only has to supply GetOperatorType and TypedOperation, and a call travels
 * from Calculate to DoOperation to Operation to TypedOperation.
 */
using System;
using System.Collections.Generic;

namespace Analytics.Operators
{
	#region Base

	/// <summary>
	/// Class that represents an operator.
	/// </summary>
	public abstract class Operator
	{
		#region Abstract methods
		/// <summary>
		/// Gets the operator's type.
		/// </summary>
		/// <returns>The operator's type.</returns>
		protected abstract OperatorType GetOperatorType();

		/// <summary>
		/// Gets the operator's return type.
		/// </summary>
		/// <returns>The operator's return type.</returns>
		protected abstract Type GetReturnType();

		/// <summary>
		/// Calculates the operator's operation with the specified operands.
		/// </summary>
		/// <param name="operands">The operation's operands.</param>
		/// <returns>The operation's return value.</returns>
		protected abstract object DoOperation(object[] operands);
		#endregion

		#region Methods
		/// <summary>
		/// Gets the textual form of an operand of the specified <see cref="Type"/>.
		/// </summary>
		/// <param name="t">The operand's type.</param>
		/// <returns>The type's name between function brackets.</returns>
		protected static string GetOperand(Type t)
		{
			// Wraps the type's full name, such as System.Boolean, in the function brackets from
			// Symbols; the ToString overrides use this text for operands and return types.
			return Symbols.FunctionLeftBracket + t.ToString() + Symbols.FunctionRightBracket;
		}

		/// <summary>
		/// Calculates the operator's operation with the specified operands.
		/// </summary>
		/// <param name="operands">The operation's operands.</param>
		/// <returns>The operation's return value.</returns>
		public object Calculate(object[] operands)
		{
			// This is the public entry point. The array's length and element types are not checked
			// here; that is left to the subclass that unpacks the array.
			return DoOperation(operands);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the operator's type.
		/// </summary>
		public OperatorType Type
		{
			// Calls the abstract GetOperatorType on every read; Arity, Position and Sign are all
			// derived from this value.
			get { return GetOperatorType(); }
		}

		/// <summary>
		/// Gets the operator's return <see cref="System.Type"/>.
		/// </summary>
		public Type ReturnType
		{
			get { return GetReturnType(); }
		}

		/// <summary>
		/// Gets the operator's arity.
		/// </summary>
		public OperatorArity Arity
		{
			// Recomputed from the operator type on every read, so a subclass only needs to supply
			// its type.
			get { return Utilities.GetOperatorArity(Type); }
		}

		/// <summary>
		/// Gets the operator's position.
		/// </summary>
		public OperatorPosition Position
		{
			get { return Utilities.GetOperatorPosition(Type); }
		}

		/// <summary>
		/// Gets the operator's sign.
		/// </summary>
		public string Sign
		{
			get { return Utilities.GetOperatorSign(Type); }
		}
		#endregion
	}

	#endregion

	#region Binary
	/// <summary>
	/// Class that represents a binary operator.
	/// </summary>
	public abstract class BinaryOperator : Operator
	{
		/// <summary>
		/// Calculates the operator's operation with the specified operands.
		/// </summary>
		/// <param name="operand1">The operation's first operand.</param>
		/// <param name="operand2">The operation's second operand.</param>
		/// <returns>The operation's return value.</returns>
		protected abstract object Operation(object operand1, object operand2);

		/// <summary>
		/// Calculates the operator's operation with the specified operands.
		/// </summary>
		/// <param name="operands">The operation's operands.</param>
		/// <returns>The operation's return value.</returns>
		protected sealed override object DoOperation(object[] operands)
		{
			// Only the first two entries are read. Extra entries are ignored, and an array with
			// fewer than two entries throws IndexOutOfRangeException.
			return Operation(operands[0], operands[1]);
		}

		#region Properties

		/// <summary>
		/// Gets the <see cref="BinaryOperator"/>'s first operand <see cref="Type"/>.
		/// </summary>
		public Type Operand1Type
		{
			// Both operand types come from abstract methods, which the generic subclass answers
			// with its type arguments.
			get { return GetOperand1Type(); }
		}

		/// <summary>
		/// Gets the <see cref="BinaryOperator"/>'s second operand <see cref="Type"/>.
		/// </summary>
		public Type Operand2Type
		{
			get { return GetOperand2Type(); }
		}

		#endregion

		#region Methods
		/// <summary>
		/// See <see cref="object.ToString"/>
		/// </summary>
		/// <returns>The <see cref="BinaryOperator"/> definition.</returns>
		public override string ToString()
		{
			// Builds the bracketed operand texts and the sign for Builder to join into one binary
			// expression; the null third argument is passed through unchanged.
			List<string> operands = new List<string>(new string[2] { GetOperand(Operand1Type), GetOperand(Operand2Type) });
			List<string> signs = new List<string>(new string[1] { Utilities.GetOperatorSign(Type) });
			// The result reads as "Operator ", then the operation, then the assignment symbol,
			// then the bracketed return type.
			return "Operator " +
				   Syntactic.Builder.BuildBinaryOperations(operands, signs, null) +
				   Symbols.AssignmentOperator + GetOperand(ReturnType);
		}

		#endregion

		#region Abstract class implementation
		/// <summary>
		/// Gets the binary operator's first operand type.
		/// </summary>
		/// <returns>The binary operator's first operand type.</returns>
		protected abstract Type GetOperand1Type();

		/// <summary>
		/// Gets the binary operator's second operand type.
		/// </summary>
		/// <returns>The binary operator's second operand type.</returns>
		protected abstract Type GetOperand2Type();
		#endregion
	}

    /// <summary>
    /// Class that represents an <see cref="BinaryOperator"/> created by the use of Generics.
    /// </summary>
    /// <typeparam name="Operand1Type">The operator's first operand type.</typeparam>
    /// <typeparam name="Operand2Type">The operator's second operand type.</typeparam>
    /// <typeparam name="ReturnType">The operator's return type.</typeparam>
    public abstract class GenericBinaryOperator<Operand1Type, Operand2Type, ReturnType> : BinaryOperator
	{
        #region Abstract methods
        /// <summary>
        /// Calculates the specified operation with both operands.
        /// </summary>
        /// <param name="operand1">The operator's first operand.</param>
        /// <param name="operand2">The operator's second operand.</param>
        /// <returns>The operation's return value.</returns>
        protected abstract ReturnType TypedOperation(Operand1Type operand1, Operand2Type operand2);
        #endregion

		#region Abstract class methods
        /// <summary>
        /// See <see cref="BinaryOperator.GetOperand1Type"/>
        /// </summary>
        protected sealed override Type GetOperand1Type()
		{
			// The type arguments also serve as the reported operand and return types, so those
			// always match the signature of TypedOperation.
			return typeof(Operand1Type);
		}

        /// <summary>
        /// See <see cref="BinaryOperator.GetOperand2Type"/>
        /// </summary>
        protected sealed override Type GetOperand2Type()
		{
			return typeof(Operand2Type);
		}

        /// <summary>
        /// See <see cref="Operator.GetReturnType"/>
        /// </summary>
        protected sealed override Type GetReturnType()
		{
			return typeof(ReturnType);
		}

        /// <summary>
        /// See <see cref="BinaryOperator.Operation"/>
        /// </summary>
        protected sealed override object Operation(object operand1, object operand2)
		{
			// These are direct casts: a value of the wrong type throws InvalidCastException, and
			// null passed for a value-type argument throws NullReferenceException.
			return TypedOperation((Operand1Type)operand1, (Operand2Type)operand2);
		}
        #endregion
	}
    /// <summary>
    /// Class that represents a generic binary operator with a boolean return value.
    /// </summary>
    /// <typeparam name="Operand1Type">The operator's first operand type.</typeparam>
    /// <typeparam name="Operand2Type">The operator's second operand type.</typeparam>
    public abstract class GenericBinaryBooleanOperator<Operand1Type, Operand2Type> : GenericBinaryOperator<Operand1Type, Operand2Type, Boolean>
	{ }
	#endregion
}
