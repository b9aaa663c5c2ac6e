/*
 * The concrete Boolean negation: Calculate with a one-element bool array returns the inverse, so
 * true gives false.
 */
namespace Analytics.Operators
{
	/// <summary>
    /// A class that contains the specified boolean not operator.
    /// In this case, with <see cref="bool"/>.
	/// </summary>
	public sealed class BooleanNotOperator : GenericNotOperator<bool>
	{
        #region Abstract class methods

        /// <summary>
        /// Returns the negation of the operand.
        /// </summary>
        protected override bool TypedOperation(bool operand)
        {
            return !operand;
        }
        #endregion
	}
}
