/*
 * The real (double) operators: arithmetic, comparisons, the negation, the square root and the
 * absolute value. They are sealed, so AutoOperations registers them.
 */
using System;

namespace Analytics.Operators
{
	/// <summary>
	/// Gives the sum.
	/// </summary>
	public sealed class RealAddOperator : GenericAddOperator<double, double, double>
	{
		protected override double TypedOperation(double a, double b)
		{
			return a + b;
		}
	}

	/// <summary>
	/// Gives the difference.
	/// </summary>
	public sealed class RealSubtractOperator : GenericSubtractOperator<double, double, double>
	{
		protected override double TypedOperation(double a, double b)
		{
			return a - b;
		}
	}

	/// <summary>
	/// Gives the product.
	/// </summary>
	public sealed class RealMultiplyOperator : GenericMultiplyOperator<double, double, double>
	{
		protected override double TypedOperation(double a, double b)
		{
			return a * b;
		}
	}

	/// <summary>
	/// Gives the quotient.
	/// </summary>
	public sealed class RealDivideOperator : GenericDivideOperator<double, double, double>
	{
		protected override double TypedOperation(double a, double b)
		{
			return a / b;
		}
	}

	/// <summary>
	/// Gives a to the power b.
	/// </summary>
	public sealed class RealPowerOperator : GenericPowerOperator<double, double, double>
	{
		protected override double TypedOperation(double a, double b)
		{
			return Math.Pow(a, b);
		}
	}

	/// <summary>
	/// Gives whether a equals b.
	/// </summary>
	public sealed class RealIdenticallyOperator : GenericIdenticallyOperator<double, double>
	{
		protected override bool TypedOperation(double a, double b)
		{
			return a == b;
		}
	}

	/// <summary>
	/// Gives whether a and b differ by at most Constants.RealEqualityPrecision.
	/// </summary>
	public sealed class RealApproximatelyOperator : GenericApproximatelyOperator<double, double>
	{
		protected override bool TypedOperation(double a, double b)
		{
			return Math.Abs(a - b) <= Constants.RealEqualityPrecision;
		}
	}

	/// <summary>
	/// Gives whether a differs from b.
	/// </summary>
	public sealed class RealNotequalOperator : GenericNotequalOperator<double, double>
	{
		protected override bool TypedOperation(double a, double b)
		{
			return a != b;
		}
	}

	/// <summary>
	/// Gives whether a is greater than b.
	/// </summary>
	public sealed class RealGreaterOperator : GenericGreaterOperator<double, double>
	{
		protected override bool TypedOperation(double a, double b)
		{
			return a > b;
		}
	}

	/// <summary>
	/// Gives whether a is less than b.
	/// </summary>
	public sealed class RealLessOperator : GenericLessOperator<double, double>
	{
		protected override bool TypedOperation(double a, double b)
		{
			return a < b;
		}
	}

	/// <summary>
	/// Gives whether a is greater than or equal to b.
	/// </summary>
	public sealed class RealGreaterorequalOperator : GenericGreaterorequalOperator<double, double>
	{
		protected override bool TypedOperation(double a, double b)
		{
			return a >= b;
		}
	}

	/// <summary>
	/// Gives whether a is less than or equal to b.
	/// </summary>
	public sealed class RealLessorequalOperator : GenericLessorequalOperator<double, double>
	{
		protected override bool TypedOperation(double a, double b)
		{
			return a <= b;
		}
	}

	/// <summary>
	/// Gives the negation.
	/// </summary>
	public sealed class RealMinusOperator : GenericMinusOperator<double, double>
	{
		protected override double TypedOperation(double a)
		{
			return -a;
		}
	}

	/// <summary>
	/// Gives the square root.
	/// </summary>
	public sealed class RealSquareRootOperator : GenericSquareRootOperator<double, double>
	{
		protected override double TypedOperation(double a)
		{
			return Math.Sqrt(a);
		}
	}

	/// <summary>
	/// Gives the absolute value.
	/// </summary>
	public sealed class RealAbsoluteOperator : GenericAbsoluteOperator<double, double>
	{
		protected override double TypedOperation(double a)
		{
			return Math.Abs(a);
		}
	}
}
