/*
 * Binds generic unary operators to the Number operator type and adds a version that turns a bool
 * into a double. BoolNumberOperator fixes the operand type to bool and the return type to double.
 */
namespace Analytics.Operators
{
	/// <summary>
	/// Class that represents a generic unary operator whose operator type is <see cref="OperatorType.Number"/>.
	/// </summary>
	/// <typeparam name="OperandType">The operator's operand type.</typeparam>
	/// <typeparam name="ReturnType">The operator's return type.</typeparam>
	public abstract class GenericNumberOperator<OperandType,ReturnType> : GenericUnaryOperator<OperandType,ReturnType>
	{
		#region Abstract class methods

        /// <summary>
        /// See <see cref="Operator.GetOperatorType"/>
        /// </summary>
		protected sealed override OperatorType GetOperatorType()
		{
			// Sealed so every subclass reports Number, whatever its operand and return types.
			return OperatorType.Number;
		}
		#endregion
	}

    /// <summary>
    /// A class that contains the specified bool to number operator.
    /// In this case, with <see cref="bool"/> and <see cref="double"/>.
    /// </summary>
    public sealed class BoolNumberOperator : GenericNumberOperator<bool, double>
    {
        #region Abstract class methods

        /// <summary>
        /// Returns 1 if the operand is true, 0 otherwise.
        /// </summary>
        protected override double TypedOperation(bool operand)
        {
            // True gives 1.0 and false gives 0.0; RealQuestionOperator maps these values back to
            // true and false.
            return operand ? 1 : 0;
        }

        #endregion
    }
}
