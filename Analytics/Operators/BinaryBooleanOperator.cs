/*
 * Fixes the return type of a binary operator to the Boolean type from Types and seals it;
 * subclasses supply only the operator type, the two operand types and the operation.
 */
namespace Analytics.Operators
{
	/// <summary>
	/// Class that represents a binary operator whose return type is <see cref="bool"/>.
	/// </summary>
	public abstract class BinaryBooleanOperator : BinaryOperator
	{
		#region abstract class implementation
		/// <summary>
		/// Abstract class implementation.
		/// </summary>
        /// <returns>The operator's return type.</returns>
		protected sealed override System.Type GetReturnType()
		{
			return Types.BooleanType;
		}
		#endregion
	}
}
