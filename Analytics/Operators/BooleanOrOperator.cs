/*
 * The concrete disjunction of two bools, reached through Calculate with a two-element array, for
 * example false and true give true.
 */
namespace Analytics.Operators
{
	/// <summary>
	/// A class that contains the specified boolean or operator.
    /// In this case, with <see cref="bool"/> for both operands.
	/// </summary>
	public sealed class BooleanOrOperator : GenericOrOperator<bool,bool>
	{
        #region Abstract class methods

        /// <summary>
        /// Returns the disjunction of both operands.
        /// </summary>
        protected override bool TypedOperation(bool operand1, bool operand2)
        {
            // Both operands are already evaluated, so the early return only skips reading
            // operand2.
            if (operand1)
                return true;
            return operand2;
        }

		#endregion
	}
}
