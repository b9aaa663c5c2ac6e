/*
 * Ties a generic unary Boolean operator to the Not operator type and seals that choice, so a
 * concrete subclass such as BooleanNotOperator only picks the operand type and writes
 * TypedOperation.
 */
namespace Analytics.Operators
{
    /// <summary>
    /// Class that represents a generic unary boolean operator whose operator type is <see cref="OperatorType.Not"/>.
    /// </summary>
    /// <typeparam name="OperandType">The operator's operand type.</typeparam>
    public abstract class GenericNotOperator<OperandType> : GenericUnaryBooleanOperator<OperandType>
    {
        #region Abstract class methods

        /// <summary>
        /// See <see cref="Operator.GetOperatorType"/>
        /// </summary>
		protected sealed override OperatorType GetOperatorType()
		{
			return OperatorType.Not;
		}
 
        #endregion
    }
}
