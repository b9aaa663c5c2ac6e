/*
 * Binds generic unary operators to the Question operator type and adds a real-number version that
 * maps a double to a bool. The generic class leaves both the operand and the return type open,
 * while RealQuestionOperator fixes them to double and bool.
 */
using System.Diagnostics.CodeAnalysis;

namespace Analytics.Operators
{
	#region Question Operator
	/// <summary>
	/// Class that represents a generic unary operator whose operator type is <see cref="OperatorType.Question"/>.
	/// </summary>
	/// <typeparam name="OperandType">The operator's operand type.</typeparam>
	/// <typeparam name="ReturnType">The operator's return type.</typeparam>
	public abstract class GenericQuestionOperator<OperandType,ReturnType> : GenericUnaryOperator<OperandType,ReturnType>
	{
		#region Abstract class methods

        /// <summary>
        /// See <see cref="Operator.GetOperatorType"/>
        /// </summary>
		protected sealed override OperatorType GetOperatorType()
		{
			// Sealed so every subclass reports Question, whatever its operand and return types.
			return OperatorType.Question;
		}
		#endregion
	}

	/// <summary>
	/// A class that contains the specified real question operator.
	/// In this case, with <see cref="double"/> and <see cref="bool"/>.
	/// </summary>
	public sealed class RealQuestionOperator : GenericQuestionOperator<double, bool>
	{
        #region Abstract class methods

        /// <summary>
        /// Returns whether the operand is not zero.
        /// </summary>
        protected override bool TypedOperation(double operand)
        {
            // This is an exact comparison with zero and uses none of the precisions in Constants:
            // 0.0 and -0.0 give false, while 1e-20 and NaN give true.
            return operand != 0;
        }

		#endregion
	}
	#endregion
}
