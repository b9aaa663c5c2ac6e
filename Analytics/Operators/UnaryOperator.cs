/*
 * Mirrors the binary operator layers for a single operand. UnaryOperator takes the first array
 * entry and builds its definition text with Builder, taking the operator's Position into account.
 * GenericUnaryOperator casts that entry to its type argument and calls TypedOperation. The generic
 * class's type arguments also supply the reported operand and return types.
 */
using System;
using Analytics.Syntactic;

namespace Analytics.Operators
{
	#region Unary

	/// <summary>
	/// Class that represents an unary operator.
	/// </summary>
	public abstract class UnaryOperator : Operator
	{
		/// <summary>
		/// Calculates the operator's operation with the specified <see cref="object"/> as parameter.
		/// </summary>
		/// <param name="operand">The operation's operand.</param>
		/// <returns>The operation's return value.</returns>
		protected abstract object Operation(object operand);

		/// <summary>
		/// Calculates the operator's operation with the specified <see cref="object"/> as parameter.
		/// </summary>
		/// <param name="operands">The operation's operand.</param>
		/// <returns>The operation's return value.</returns>
		protected sealed override object DoOperation(object[] operands)
		{
			// Only the first entry is used; an empty array throws IndexOutOfRangeException, and
			// any extra entries are ignored.
			return Operation(operands[0]);
		}

		#region Properties

		/// <summary>
		/// Gets the <see cref="UnaryOperator"/>'s operand <see cref="Type"/>.
		/// </summary>
		public Type OperandType
		{
			// ToString reads this value, wraps the type in function brackets and uses it as the
			// operand text.
			get { return GetOperandType(); }
		}

		#endregion

		#region Object overridden methods

		/// <summary>
		/// See <see cref="object.ToString"/>
		/// </summary>
		/// <returns>The <see cref="UnaryOperator"/> definition.</returns>
		public override string ToString()
		{
			// Syntax for definition
			return "Operator " +
				   Builder.BuildUnaryOperation(Utilities.GetOperatorSign(Type), GetOperand(OperandType), Position, false) +
				   Symbols.AssignmentOperator + GetOperand(ReturnType);
		}
		#endregion

		#region Abstract class implementation
		/// <summary>
		/// Abstract class implementation.
		/// </summary>
		/// <returns>The unary operator's operand type.</returns>
		protected abstract Type GetOperandType();
		#endregion
	}

	/// <summary>
	/// Class that represents an <see cref="UnaryOperator"/> created by the use of Generics.
	/// </summary>
	/// <typeparam name="OperandType">The operator's operand type.</typeparam>
	/// <typeparam name="ReturnType">The operator's return type.</typeparam>
	public abstract class GenericUnaryOperator<OperandType, ReturnType> : UnaryOperator
	{
		/// <summary>
		/// Calculates the specified operation with the operand.
		/// </summary>
		/// <param name="operand">The operator's operand.</param>
		/// <returns>The operation's return value.</returns>
		protected abstract ReturnType TypedOperation(OperandType operand);

		#region Abstract class methods
		/// <summary>
		/// See <see cref="UnaryOperator.GetOperandType"/>
		/// </summary>
		protected sealed override Type GetOperandType()
		{
			// The reported types come straight from the type arguments, so they always match the
			// signature of TypedOperation.
			return typeof(OperandType);
		}

		/// <summary>
		/// See <see cref="Operator.GetReturnType"/>
		/// </summary>
		protected sealed override Type GetReturnType()
		{
			return typeof(ReturnType);
		}

		/// <summary>
		/// See <see cref="UnaryOperator.Operation"/>
		/// </summary>
		protected sealed override object Operation(object operand)
		{
			// A wrong-typed operand throws InvalidCastException, and null throws for a value-type
			// operand.
			return TypedOperation((OperandType)operand);
		}
		#endregion
	}
	#endregion
}
