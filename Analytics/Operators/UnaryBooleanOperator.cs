/*
 * Fixes the return type of a unary operator to the Boolean type from Types and seals it;
 * subclasses supply only the operator type, the operand type and the operation.
 */
namespace Analytics.Operators
{
	/// <summary>
	/// Class that represents an unary operator whose return type is <see cref="bool"/>.
	/// </summary>
	public abstract class UnaryBooleanOperator : UnaryOperator
	{
		/// <summary>
		/// Abstract class implementation.
		/// </summary>
		/// <returns>The operator's return type.</returns>
		protected sealed override System.Type GetReturnType()
		{
			return Types.BooleanType;
		}
	}
}
