/*
 * The real (double) functions. Their names are those of the derivative rules, plus abs, floor and
 * round; the parametric ones take the base of the logarithm, the degree of the root and the power
 * as their parameter, as in log[2](x), root[3](x) and pow[2](x). They are sealed, so AutoOperations
 * registers them.
 */
using System;

namespace Analytics.Functions
{
	public sealed class RealSinFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "sin";
		}

		protected override double Func(double x)
		{
			// Math.Sin and the other Math trigonometric calls take the angle in radians, so
			// sin(pi/2) gives 1.
			return Math.Sin(x);
		}
	}

	public sealed class RealCosFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "cos";
		}

		protected override double Func(double x)
		{
			return Math.Cos(x);
		}
	}

	public sealed class RealTanFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "tan";
		}

		protected override double Func(double x)
		{
			return Math.Tan(x);
		}
	}

	public sealed class RealCotanFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "cotan";
		}

		protected override double Func(double x)
		{
			// Built as a reciprocal of Math.Tan, so at x = 0 the division 1 / 0.0 gives +Infinity
			// rather than throwing, as double division never throws.
			return 1 / Math.Tan(x);
		}
	}

	public sealed class RealSecFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "sec";
		}

		protected override double Func(double x)
		{
			// Reciprocal of Math.Cos; at x = pi/2 the cosine is a tiny nonzero double, so the
			// result is a huge finite number rather than Infinity.
			return 1 / Math.Cos(x);
		}
	}

	public sealed class RealCosecFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "cosec";
		}

		protected override double Func(double x)
		{
			// At x = pi, Math.Sin gives a tiny nonzero double, so the result is huge but finite;
			// at x = 0 it is +Infinity.
			return 1 / Math.Sin(x);
		}
	}

	public sealed class RealArcsinFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "arcsin";
		}

		protected override double Func(double x)
		{
			// Math.Asin returns NaN for x outside [-1, 1] instead of throwing; results lie in
			// [-pi/2, pi/2].
			return Math.Asin(x);
		}
	}

	public sealed class RealArccosFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "arccos";
		}

		protected override double Func(double x)
		{
			return Math.Acos(x);
		}
	}

	public sealed class RealArctanFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "arctan";
		}

		protected override double Func(double x)
		{
			return Math.Atan(x);
		}
	}

	public sealed class RealArccotFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "arccot";
		}

		protected override double Func(double x)
		{
			// Subtracting from pi/2 gives results in (0, pi): x = 1 gives pi/4 and x = -1 gives
			// 3pi/4.
			return Math.PI / 2 - Math.Atan(x);
		}
	}

	public sealed class RealArcsecFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "arcsec";
		}

		protected override double Func(double x)
		{
			// Math.Acos(1 / x): x = 2 gives acos(0.5) = pi/3; any x in (-1, 1) makes 1 / x fall
			// outside [-1, 1] and gives NaN.
			return Math.Acos(1 / x);
		}
	}

	public sealed class RealArccscFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "arccsc";
		}

		protected override double Func(double x)
		{
			// x = 2 gives asin(0.5) = pi/6; at x = 0, 1 / x is +Infinity and Math.Asin returns
			// NaN.
			return Math.Asin(1 / x);
		}
	}

	public sealed class RealSinhFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "sinh";
		}

		protected override double Func(double x)
		{
			return Math.Sinh(x);
		}
	}

	public sealed class RealCoshFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "cosh";
		}

		protected override double Func(double x)
		{
			return Math.Cosh(x);
		}
	}

	public sealed class RealTanhFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "tanh";
		}

		protected override double Func(double x)
		{
			return Math.Tanh(x);
		}
	}

	public sealed class RealCothFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "coth";
		}

		protected override double Func(double x)
		{
			// Math.Tanh(0) is 0, so x = 0 gives +Infinity.
			return 1 / Math.Tanh(x);
		}
	}

	public sealed class RealSechFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "sech";
		}

		protected override double Func(double x)
		{
			return 1 / Math.Cosh(x);
		}
	}

	public sealed class RealCosechFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "cosech";
		}

		protected override double Func(double x)
		{
			return 1 / Math.Sinh(x);
		}
	}

	public sealed class RealArcsinhFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "arcsinh";
		}

		protected override double Func(double x)
		{
			return Math.Asinh(x);
		}
	}

	public sealed class RealArccoshFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "arccosh";
		}

		protected override double Func(double x)
		{
			// Math.Acosh returns NaN for x below 1, and 0 at x = 1.
			return Math.Acosh(x);
		}
	}

	public sealed class RealArctanhFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "arctanh";
		}

		protected override double Func(double x)
		{
			// x = 1 gives +Infinity and any x with absolute value above 1 gives NaN.
			return Math.Atanh(x);
		}
	}

	public sealed class RealArcothFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "arcoth";
		}

		protected override double Func(double x)
		{
			// Math.Atanh(1 / x): x = 2 gives atanh(0.5), about 0.549; x in (-1, 1) gives NaN and x
			// = 1 gives +Infinity.
			return Math.Atanh(1 / x);
		}
	}

	public sealed class RealArsechFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "arsech";
		}

		protected override double Func(double x)
		{
			// Math.Acosh(1 / x) is defined only for x in (0, 1]: x = 0.5 gives acosh(2), about
			// 1.317, and x = 1 gives 0.
			return Math.Acosh(1 / x);
		}
	}

	public sealed class RealArcschFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "arcsch";
		}

		protected override double Func(double x)
		{
			// x = 0 makes 1 / x +Infinity, and Math.Asinh then returns +Infinity.
			return Math.Asinh(1 / x);
		}
	}

	public sealed class RealLnFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return Symbols.NaturalLogarithm;
		}

		protected override double Func(double x)
		{
			// Math.Log returns -Infinity at x = 0 and NaN for negative x, without throwing.
			return Math.Log(x);
		}
	}

	public sealed class RealLgFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "lg";
		}

		protected override double Func(double x)
		{
			return Math.Log10(x);
		}
	}

	public sealed class RealLbFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "lb";
		}

		protected override double Func(double x)
		{
			// Math.Log2: x = 8 gives 3, x = 0 gives -Infinity.
			return Math.Log2(x);
		}
	}

	public sealed class RealExpFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return Symbols.Exponent;
		}

		protected override double Func(double x)
		{
			return Math.Exp(x);
		}
	}

	public sealed class RealSqrtFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "sqrt";
		}

		protected override double Func(double x)
		{
			// Negative x gives NaN rather than an exception.
			return Math.Sqrt(x);
		}
	}

	public sealed class RealAbsFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "abs";
		}

		protected override double Func(double x)
		{
			return Math.Abs(x);
		}
	}

	public sealed class RealFloorFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "floor";
		}

		protected override double Func(double x)
		{
			// Rounds toward negative infinity, so -2.5 gives -3 and 2.5 gives 2.
			return Math.Floor(x);
		}
	}

	public sealed class RealRoundFunction : GenericSimpleFunction<double, double>
	{
		protected override string GetName()
		{
			return "round";
		}

		protected override double Func(double x)
		{
			// Halfway values go to the nearest even whole number, so 2.5 gives 2 and 3.5 gives 4.
			return Math.Round(x, MidpointRounding.ToEven);
		}
	}

	/// <summary>
	/// Gives the base p logarithm of x.
	/// </summary>
	public sealed class RealLogFunction : GenericParametricFunction<double, double, double>
	{
		protected override string GetName()
		{
			return "log";
		}

		/// <summary>
		/// The parameter p is the base, and the argument x is the value.
		/// </summary>
		protected override double Func(double p, double x)
		{
			// Change of base through natural logarithms: log[2](8) is ln 8 / ln 2, about 3; p = 1
			// divides by ln 1 = 0, giving an infinity, or NaN when x is also 1.
			return Math.Log(x) / Math.Log(p);
		}
	}

	/// <summary>
	/// Gives the p-th root of x.
	/// </summary>
	public sealed class RealRootFunction : GenericParametricFunction<double, double, double>
	{
		protected override string GetName()
		{
			return "root";
		}

		protected override double Func(double p, double x)
		{
			// Raises x to the power 1 / p: root[3](8) is about 2, while a negative x such as -8
			// gives NaN because 1 / 3 is not a whole exponent.
			return Math.Pow(x, 1 / p);
		}
	}

	/// <summary>
	/// Gives x to the power p.
	/// </summary>
	public sealed class RealPowFunction : GenericParametricFunction<double, double, double>
	{
		protected override string GetName()
		{
			return "pow";
		}

		/// <summary>
		/// The power is the parameter and the base is the argument, which is the reverse of the
		/// order of Math.Pow's arguments.
		/// </summary>
		protected override double Func(double p, double x)
		{
			// pow[2](3) passes p = 2 and x = 3 and gives 9.
			return Math.Pow(x, p);
		}
	}
}
