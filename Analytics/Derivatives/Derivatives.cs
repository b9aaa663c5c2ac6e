/*
 * Builds exact symbolic derivatives of function-call expressions by the chain rule. Callers enter
 * through Derivative. One-argument bases send argument 0 through ChainRule; two-argument bases
 * send arguments 0 and 1 and add the two terms. ChainRule multiplies the outer derivative, built
 * by a FuncDiff delegate from the whole call, by the argument's own derivative. Parametric bases
 * first run CheckParametersDependency, which throws when any fixed parameter depends on the
 * variable, and only then apply the chain rule. Leaf bases fix the parameter and argument counts
 * and unpack the call into BaseDerivative hooks.
 */
#region Using directives

using Analytics.Syntactic;

#endregion

namespace Analytics.Derivatives
{
	#region FunctionalDerivative Class

	public abstract class FunctionalDerivative
	{
		/// <summary>
		/// This method should be implemented to get the name of function being handled.
		/// </summary>
		/// <returns>The name of the function.</returns>
		protected abstract string GetFunctionName();
		/// <summary>
		/// Each read calls the abstract override, so the value comes from the subclass on every
		/// access.
		/// </summary>
		public string FunctionName { get { return this.GetFunctionName(); } }

		/// <summary>
		/// This method should be implemented to say how many parameters are supported by a function.
		/// </summary>
		/// <returns>The number of parameters in the function.</returns>
		protected abstract int GetParameterCount();
		public int ParameterCount { get { return this.GetParameterCount(); } }

		/// <summary>
		/// This method should be implemented to say how many arguments are supported by a function.
		/// </summary>
		/// <returns>The number of arguments in the function.</returns>
		protected abstract int GetArgumentCount();
		public int ArgumentCount { get { return this.GetArgumentCount(); } }

		/// <summary>
		/// This is method that should be implemented to provide analytic symbolic derivative.
		/// </summary>
		/// <param name="context">A call context.</param>
		/// <param name="function">A function.</param>
		/// <param name="vName">A variable name.</param>
		/// <returns>A resultant derivative.</returns>
		public abstract BaseExpression Derivative(DerivativeContext context, FunctionExpression function, string vName);

		#region Common Routines

		/// <summary>
		/// This is a chain rule used to find a derivative of composite function.
		/// Classes designed to handle composite functions should use this method to make a call
		/// to the function's derivative in members. Direct calls should never be used instead!
		/// </summary>
		/// <param name="function">A function whose argument's derivative is calculated.</param>
		/// <param name="argument">A zero-based index of the argument.</param>
		/// <param name="diff">A function evaluating function's derivative over its argument.</param>
		/// <param name="vName">A variable name.</param>
		/// <returns>A resultant derivative.</returns>
		public static BaseExpression ChainRule(DerivativeContext context, FunctionExpression function, int argument, FuncDiff diff, string vName)
		{
			// A null function yields null rather than a zero literal, so callers get nothing to
			// multiply or add.
			if (function == null)
				return null;

			BaseExpression derivative;
			// The argument index must be a valid position in the call's Arguments.
			BaseExpression arg = function.Arguments[argument];
			// The constant test comes first and short-circuits DependsOn. When the argument is
			// free of vName the result is zero and diff is never called, so no outer derivative is
			// built for that term.
			if (arg.IsConstant() || !arg.DependsOn(vName))
				derivative = LiteralExpression.Zero;
			else
			{
				// diff receives the whole call, not just this argument, so it can use every
				// argument and parameter when it builds the outer derivative.
				BaseExpression outerDiff = diff(function);
				BaseExpression argDiff = arg.Derivative(context, vName);

				// For sin(x^2) by x, diff gives cos(x^2) and the argument's derivative gives 2*x,
				// so the result is the product cos(x^2)*2*x.
				derivative = ProductExpression.MakeProduct(outerDiff, argDiff);
			}
			return derivative;
		}

		/// <summary>
		/// Checks if function's parameters depends on the given variable. In this case an exception is thrown.
		/// </summary>
		/// <param name="function">A function whose parameters are checked.</param>
		/// <param name="vName">A variable name.</param>
		public static void CheckParametersDependency(FunctionExpression function, string vName)
		{
			// Functions without parameters skip the loop entirely.
			if (function == null || function.ParameterCount == 0)
				return;

			int count = function.ParameterCount;
			for (int i = 0; i < count; ++i)
			{
				BaseExpression parameter = function.Parameters[i];
				// Parameters are checked in order, and the first one that depends on vName throws
				// with the function's name.
				if (parameter.DependsOn(vName))
					throw new FunctionDerivativeParameterException(function.Name);
			}
		}

		#endregion
	}

	#endregion

	#region Composite Derivative Class

	public abstract class CompositeFunctionalDerivative : FunctionalDerivative
	{
		public abstract BaseExpression FunctionDerivative(FunctionExpression function);

		public override BaseExpression Derivative(DerivativeContext context, FunctionExpression function, string vName)
		{
			// The FunctionDerivative method group becomes the FuncDiff delegate. Only argument 0
			// is differentiated.
			return FunctionalDerivative.ChainRule(context, function, 0, FunctionDerivative, vName);
		}
	}

	#endregion

	#region Bicomposite Derivative Class

	public abstract class BicompositeFunctionalDerivative : FunctionalDerivative
	{
		public abstract BaseExpression Function1Derivative(FunctionExpression function);

		public abstract BaseExpression Function2Derivative(FunctionExpression function);

		public override BaseExpression Derivative(DerivativeContext context, FunctionExpression function, string vName)
		{
			BaseExpression derivative1 = FunctionalDerivative.ChainRule(context, function, 0, Function1Derivative, vName);
			BaseExpression derivative2 = FunctionalDerivative.ChainRule(context, function, 1, Function2Derivative, vName);
			// This is the total derivative f_u*u' + f_v*v'. If only the first argument contains
			// vName, derivative2 is a zero literal and the sum is effectively derivative1.
			return SumExpression.MakeSum(derivative1, derivative2);
		}
	}

	#endregion

	#region Composite Parametric Derivative Class

	public abstract class CompositeParametricDerivative : CompositeFunctionalDerivative
	{
		/// <summary>
		/// Virtual, so a subclass can change which parameter dependencies are rejected.
		/// </summary>
		protected virtual void CheckParameters(FunctionExpression function, string vName)
		{
			FunctionalDerivative.CheckParametersDependency(function, vName);
		}

		public override BaseExpression Derivative(DerivativeContext context, FunctionExpression function, string vName)
		{
			// The check runs before the chain rule. A parameter that depends on vName therefore
			// throws even when the argument itself does not contain vName.
			CheckParameters(function, vName);

			return base.Derivative(context, function, vName);
		}
	}

	#endregion

	#region Bicomposite Parametric Derivative Class

	public abstract class BicompositeParametricDerivative : BicompositeFunctionalDerivative
	{
		protected virtual void CheckParameters(FunctionExpression function, string vName)
		{
			FunctionalDerivative.CheckParametersDependency(function, vName);
		}

		public override BaseExpression Derivative(DerivativeContext context, FunctionExpression function, string vName)
		{
			CheckParameters(function, vName);

			return base.Derivative(context, function, vName);
		}
	}

	#endregion

	#region Simple Functional Derivative Class

	public abstract class SimpleFunctionalDerivative : CompositeFunctionalDerivative
	{
		protected abstract BaseExpression BaseDerivative(BaseExpression argument);

		/// <summary>
		/// The counts are sealed at 0 parameters and 1 argument, so subclasses only supply
		/// BaseDerivative.
		/// </summary>
		protected sealed override int GetParameterCount()
		{
			return 0;
		}

		protected sealed override int GetArgumentCount()
		{
			return 1;
		}

		public override BaseExpression FunctionDerivative(FunctionExpression function)
		{
			// BaseDerivative builds the outer derivative from the argument expression. Multiplying
			// by the argument's own derivative is left to ChainRule.
			BaseExpression arg = function.Arguments[0];
			return BaseDerivative(arg);
		}
	}

	#endregion

	#region Binary Functional Derivative Class

	public abstract class BinaryFunctionalDerivative : BicompositeFunctionalDerivative
	{
		protected abstract BaseExpression BaseDerivative1(BaseExpression argument1, BaseExpression argument2);

		protected abstract BaseExpression BaseDerivative2(BaseExpression argument1, BaseExpression argument2);

		protected sealed override int GetParameterCount()
		{
			return 0;
		}

		protected sealed override int GetArgumentCount()
		{
			return 2;
		}

		public override BaseExpression Function1Derivative(FunctionExpression function)
		{
			BaseExpression arg1 = function.Arguments[0];
			BaseExpression arg2 = function.Arguments[1];
			// Both arguments are passed because a partial derivative of a binary function can
			// involve both of them.
			return BaseDerivative1(arg1, arg2);
		}

		public override BaseExpression Function2Derivative(FunctionExpression function)
		{
			BaseExpression arg1 = function.Arguments[0];
			BaseExpression arg2 = function.Arguments[1];
			// The second partial also receives both arguments, in their call order.
			return BaseDerivative2(arg1, arg2);
		}
	}

	#endregion

	#region Parametric Functional Derivative Class

	public abstract class ParametricFunctionalDerivative : CompositeParametricDerivative
	{
		protected abstract BaseExpression BaseDerivative(BaseExpression parameter, BaseExpression argument);

		protected sealed override int GetParameterCount()
		{
			return 1;
		}

		protected sealed override int GetArgumentCount()
		{
			return 1;
		}

		public override BaseExpression FunctionDerivative(FunctionExpression function)
		{
			// The parameter passes through unchanged. Derivative has already rejected it if it
			// depends on the variable.
			BaseExpression param = function.Parameters[0];
			BaseExpression arg = function.Arguments[0];
			
			return BaseDerivative(param, arg);
		}
	}

	#endregion

	#region Biparametric Functional Derivative Class

	public abstract class BiparametricFunctionalDerivative : CompositeParametricDerivative
	{
		protected abstract BaseExpression BaseDerivative(BaseExpression parameter1, BaseExpression parameter2, BaseExpression argument);

		protected sealed override int GetParameterCount()
		{
			return 2;
		}

		protected sealed override int GetArgumentCount()
		{
			return 1;
		}

		public override BaseExpression FunctionDerivative(FunctionExpression function)
		{
			// Parameters reach BaseDerivative in call order, followed by the single argument.
			BaseExpression param1 = function.Parameters[0];
			BaseExpression param2 = function.Parameters[1];
			BaseExpression arg = function.Arguments[0];

			return BaseDerivative(param1, param2, arg);
		}
	}

	#endregion
}
