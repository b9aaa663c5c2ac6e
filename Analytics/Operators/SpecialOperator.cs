/*
 * Adds marker base classes for unary and binary operators whose operand and return types are left
 * open, and declares abstract Not, And, Or and Identically operators. Each named operator fixes
 * only its operator type, and inherits a Boolean return from UnaryBooleanOperator or
 * BinaryBooleanOperator. Operand types and the operation itself remain abstract and are left to
 * concrete subclasses. The fixed operator type is what Operator uses to derive each operator's
 * arity, position and sign.
 */
using System.Diagnostics.CodeAnalysis;

namespace Analytics.Operators
{
	#region Feature Operator
	/// <summary>
	/// Class that represents an unary operator with a non-determined operand type
	/// and whose operation has a non-determined return type.
	/// </summary>
	/// <typeparam name="OperandType">The operator's operand type.</typeparam>
	/// <typeparam name="ReturnType">The operator's return type.</typeparam>
	public abstract class GenericUnarySpecialOperator<OperandType, ReturnType> :
		GenericUnaryOperator<OperandType, ReturnType>
	{
	}
	#endregion

	#region Binary

	/// <summary>
	/// Class that represents an binary operator with non-determined operands types
	/// and whose operation has a non-determined return type.
	/// </summary>
	public abstract class BinarySpecialOperator : BinaryOperator
	{ }

	/// <summary>
	/// Class that represents a binary operator with non-determined operands types
	/// and whose operation has a non-determined return type.
	/// </summary>
	/// <typeparam name="Operand1Type">The operator's first operand type.</typeparam>
	/// <typeparam name="Operand2Type">The operator's second operand type.</typeparam>
	/// <typeparam name="ReturnType">The operator's return type.</typeparam>
	public abstract class GenericBinarySpecialOperator<Operand1Type,Operand2Type,ReturnType> : GenericBinaryOperator<Operand1Type,Operand2Type,ReturnType>
	{
	}
	#endregion

	#region Operator available

	#region Not
	/// <summary>
	/// Class that represents the not operator.
	/// </summary>
	public abstract class NotOperator : UnaryBooleanOperator
	{
		/// <summary>
		/// Abstract class implementation.
		/// </summary>
		/// <returns>The operator's type.</returns>
		protected sealed override OperatorType GetOperatorType()
		{
			// Sealed so every subclass reports Not and therefore gets the same sign and position
			// through Utilities.
			return OperatorType.Not;
		}
	}
	#endregion

	#region And
	/// <summary>
	/// Class that represents the and operator.
	/// </summary>
	public abstract class AndOperator : BinaryBooleanOperator
	{
		/// <summary>
		/// Abstract class implementation.
		/// </summary>
		/// <returns>The operator's type.</returns>
		protected sealed override OperatorType GetOperatorType()
		{
			// Sealed so every subclass reports And; the operand types stay open.
			return OperatorType.And;
		}
	}
	#endregion

	#region Or
	/// <summary>
	/// Class that represents the or operator.
	/// </summary>
	public abstract class OrOperator : BinaryBooleanOperator
	{
		/// <summary>
		/// Abstract class implementation.
		/// </summary>
		/// <returns>The operator's type.</returns>
		protected sealed override OperatorType GetOperatorType()
		{
			// Sealed so every subclass reports Or; the operand types stay open.
			return OperatorType.Or;
		}
	}
	#endregion

	#region Identically
	/// <summary>
	/// Class that represents the identically operator.
	/// </summary>
	public abstract class IdenticallyOperator : BinaryBooleanOperator
	{
		/// <summary>
		/// Abstract class implementation.
		/// </summary>
		/// <returns>The operator's type.</returns>
		protected sealed override OperatorType GetOperatorType()
		{
			// Sealed so every subclass reports Identically; only the operand types and the
			// comparison are left to a subclass.
			return OperatorType.Identically;
		}
	}
	#endregion  

	#endregion
}
