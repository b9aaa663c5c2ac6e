/*
 * Splits a function expression with two parameters and two arguments into four pieces and hands
 * them to two abstract rules that a subclass supplies, one for each part of the derivative. Both
 * Function1Derivative and Function2Derivative read Parameters[0], Parameters[1], Arguments[0] and
 * Arguments[1] and pass them on with the parameters first. The sealed counts of two parameters and
 * two arguments match exactly the positions indexed here, so a subclass cannot report a different
 * shape.
 */
using Analytics.Syntactic;

namespace Analytics.Derivatives
{
	/// <summary>
	/// Abstract class for the <see cref="BinaryBiparametricFunctionalDerivative"/>.
	/// </summary>
	public abstract class BinaryBiparametricFunctionalDerivative : BicompositeParametricDerivative
	{
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		protected BinaryBiparametricFunctionalDerivative()
			: base()
		{ }

		#endregion

		#region Methods

		/// <summary>
		/// Calculates the first part of the <see cref="FunctionalDerivative"/>.
		/// </summary>
		/// <param name="function">The <see cref="FunctionExpression"/> whose derivatives are needed.</param>
		/// <returns>The first part of the derivative.</returns>
		public override BaseExpression Function1Derivative(FunctionExpression function)
		{
			// Both parameters are read by position and passed ahead of the arguments, in the order
			// BaseDerivative1 declares them.
			var p1 = function.Parameters[0];
			var p2 = function.Parameters[1];
			var args = function.Arguments;			
			var arg1 = args[0];
			var arg2 = args[1];
            return BaseDerivative1(p1, p2, arg1, arg2);
		}

		/// <summary>
		/// Calculates the second part of the <see cref="FunctionalDerivative"/>.
		/// </summary>
		/// <param name="function">The <see cref="FunctionExpression"/> whose derivatives are needed.</param>
		/// <returns>The second part of the derivative.</returns>
		public override BaseExpression Function2Derivative(FunctionExpression function)
		{
            // The unpacking is the same as in Function1Derivative; if the order changes in one
            // method it must change in the other too, or the two derivative parts will receive
            // swapped inputs.
            var p1 = function.Parameters[0];
            var p2 = function.Parameters[1];
			var args = function.Arguments;
			var arg1 = args[0];
			var arg2 = args[1];
			return BaseDerivative2(p1,p2,arg1, arg2);
		}

		#endregion

		/// <summary>
		/// Calculates the first part of <see cref="BinaryBiparametricFunctionalDerivative"/>.
		/// </summary>
		/// <param name="parameter1">The function's first parameter expression.</param>
        /// <param name="parameter2">The function's second parameter expression.</param>
		/// <param name="argument1">The function's first argument expression.</param>
		/// <param name="argument2">The function's second argument expression.</param>
		/// <returns>The first part of the derivative.</returns>
		protected abstract BaseExpression BaseDerivative1(BaseExpression parameter1,BaseExpression parameter2, BaseExpression argument1, BaseExpression argument2);

		/// <summary>
		/// Calculates the second part of <see cref="BinaryBiparametricFunctionalDerivative"/>.
		/// </summary>
        /// <param name="parameter1">The function's first parameter expression.</param>
        /// <param name="parameter2">The function's second parameter expression.</param>
		/// <param name="argument1">The function's first argument expression.</param>
		/// <param name="argument2">The function's second argument expression.</param>
		/// <returns>The second part of the derivative.</returns>
		protected abstract BaseExpression BaseDerivative2(BaseExpression parameter1, BaseExpression parameter2, BaseExpression argument1, BaseExpression argument2);

        /// <summary>
        /// Gets the number of parameters needed by the function calculated by this class of derivative. In that case, 2.
		/// </summary>
        /// <returns>2</returns>
		protected sealed override int GetParameterCount()
		{
			// Sealed so the reported count always matches the two parameter positions read above.
			return 2;
		}

		/// <summary>
		/// Gets the number of arguments needed by the function calculated by this class of derivative. In that case, 2.
		/// </summary>
		/// <returns>2</returns>
		protected sealed override int GetArgumentCount()
		{
			// Sealed so the reported count always matches the two argument positions read above.
			return 2;
		}
	}
}
