/*
 * Splits a function expression with one parameter and two arguments into those three pieces and
 * hands them to two abstract rules that a subclass supplies, one for each part of the derivative.
 * Function1Derivative and Function2Derivative read the same positions, Parameters[0], Arguments[0]
 * and Arguments[1], and pass them on in that order. The sealed counts of one parameter and two
 * arguments describe the shape these methods index into, and no subclass can change them.
 */
using Analytics.Syntactic;

namespace Analytics.Derivatives
{
	/// <summary>
	/// Abstract class for the <see cref="BinaryParametricFunctionalDerivative"/>.
	/// </summary>
	public abstract class BinaryParametricFunctionalDerivative : BicompositeParametricDerivative
	{
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		protected BinaryParametricFunctionalDerivative()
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
			// Only the first parameter is read, matching the count of 1 reported by
			// GetParameterCount; any later parameters are ignored.
			var p = function.Parameters[0];
			var args = function.Arguments;			
			// Arguments keep their order from the expression, so BaseDerivative1 always sees the
			// expression's first argument as argument1.
			var arg1 = args[0];
			var arg2 = args[1];
            return BaseDerivative1(p, arg1, arg2);
		}

		/// <summary>
		/// Calculates the second part of the <see cref="FunctionalDerivative"/>.
		/// </summary>
		/// <param name="function">The <see cref="FunctionExpression"/> whose derivatives are needed.</param>
		/// <returns>The second part of the derivative.</returns>
		public override BaseExpression Function2Derivative(FunctionExpression function)
		{
			// The same three pieces are read as in Function1Derivative, so both parts of the
			// derivative are built from identical inputs.
			var p = function.Parameters[0];
			var args = function.Arguments;
			var arg1 = args[0];
			var arg2 = args[1];
			return BaseDerivative2(p,arg1, arg2);
		}

		#endregion

		/// <summary>
		/// Calculates the first part of <see cref="BinaryParametricFunctionalDerivative"/>.
		/// </summary>
		/// <param name="parameter">The function's first parameter expression.</param>
		/// <param name="argument1">The function's first argument expression.</param>
		/// <param name="argument2">The function's second argument expression.</param>
		/// <returns>The first part of the derivative.</returns>
		protected abstract BaseExpression BaseDerivative1(BaseExpression parameter, BaseExpression argument1, BaseExpression argument2);

		/// <summary>
		/// Calculates the second part of <see cref="BinaryParametricFunctionalDerivative"/>.
		/// </summary>
		/// <param name="parameter">The function's first parameter expression.</param>
		/// <param name="argument1">The function's first argument expression.</param>
		/// <param name="argument2">The function's second argument expression.</param>
		/// <returns>The second part of the derivative.</returns>
		protected abstract BaseExpression BaseDerivative2(BaseExpression parameter, BaseExpression argument1, BaseExpression argument2);


		/// <summary>
		/// Gets the number of parameters needed by the function calculated by this class of derivative. In that case, 1.
		/// </summary>
		/// <returns>1</returns>
		protected sealed override int GetParameterCount()
		{
			// Sealed so that no subclass can report a parameter count other than the single
			// parameter that the methods above read.
			return 1;
		}

		/// <summary>
		/// Gets the number of arguments needed by the function calculated by this class of derivative. In that case, 2.
		/// </summary>
		/// <returns>2</returns>
		protected sealed override int GetArgumentCount()
		{
			// Sealed for the same reason: both derivative parts index Arguments[0] and
			// Arguments[1], so exactly two arguments are assumed.
			return 2;
		}
	}
}
