/*
 * Ties a generic binary Boolean operator to the Or operator type and seals that choice, so a
 * concrete subclass such as BooleanOrOperator only picks the two operand types and writes
 * TypedOperation.
 */
namespace Analytics.Operators
{
    /// <summary>
    /// Class that represents a generic binary boolean operator whose operator type is <see cref="OperatorType.Or"/>.
    /// </summary>
    /// <typeparam name="Operand1Type">The operator's first operand type.</typeparam>
    /// <typeparam name="Operand2Type">The operator's second operand type.</typeparam>
    public abstract class GenericOrOperator<Operand1Type, Operand2Type> : GenericBinaryBooleanOperator<Operand1Type, Operand2Type>
    {
        #region Abstract class methods

        /// <summary>
        /// See <see cref="Operator.GetOperatorType"/>
        /// </summary>
        protected sealed override OperatorType GetOperatorType()
        {
            return OperatorType.Or;
        }

        #endregion
    }
}
