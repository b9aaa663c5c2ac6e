/*
 * The concrete conjunction of two bools, reached through Calculate with a two-element array, for
 * example true and false give false.
 */
namespace Analytics.Operators
{
	/// <summary>
	/// A class that contains the specified boolean and operator.
    /// In this case, with <see cref="bool"/> for both operands.
	/// </summary>
	public sealed class BooleanAndOperator : GenericAndOperator<bool,bool>
	{
        #region Abstract class methods

        /// <summary>
        /// Returns the conjunction of both operands.
        /// </summary>
        protected override bool TypedOperation(bool operand1, bool operand2)
        {
            // Both operands are already evaluated values, so returning early only skips reading
            // operand2.
            if (!operand1)
                return false;
            return operand2;
        }
        #endregion
	}
}
