namespace ExtremeAnalytics.Evaluation
{
	using Analytics;
	using Analytics.Functions;
	using Extreme.Mathematics;

	/// <summary>
	/// Returns the real part of a complex number.
	/// </summary>
	public class ComplexRe
		: GenericSimpleFunction<Complex<double>, double>
	{
		#region Methods
		/// <summary>
		/// Returns the real part of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The real part of x.</returns>
		protected override double Func(Complex<double> x)
		{
			// Always returns a real value, so a complex argument maps to a double result.
			return x.Re;
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function,
		/// "Re".</returns>
		protected override string GetName()
		{
			// The name is case sensitive as written, "Re" with a capital R.
			return "Re";
		}
		#endregion
	}

	/// <summary>
	/// Returns the imaginary part of a complex number.
	/// </summary>
	public class ComplexIm
		: GenericSimpleFunction<Complex<double>, double>
	{
		#region Methods
		/// <summary>
		/// Returns the imaginary part of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The imaginary part of x.</returns>
		protected override double Func(Complex<double> x)
		{
			// For a purely real input this returns zero.
			return x.Im;
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function,
		/// "Im".</returns>
		protected override string GetName()
		{
			// The name is case sensitive as written, "Im" with a capital I.
			return "Im";
		}
		#endregion
	}

	/// <summary>
	/// Returns the modulus (absolute value) of a complex number.
	/// </summary>
	public class ComplexAbs
		: GenericSimpleFunction<Complex<double>, double>
	{
		#region Methods
		/// <summary>
		/// Returns the modulus of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The modulus of x.</returns>
		protected override double Func(Complex<double> x)
		{
			// The result is real and nonnegative; for example, 3+4i gives 5.
			return Complex<double>.Abs(x);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function,
		/// "abs".</returns>
		protected override string GetName()
		{
			// Shares the name "abs" with the real absolute value; the argument type selects which
			// one is used.
			return "abs";
		}
		#endregion
	}

	/// <summary>
	/// Returns the square root of a complex number.
	/// </summary>
	public class ComplexSqrt
		: GenericSimpleFunction<Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the square root of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The square root of x.</returns>
		protected override Complex<double> Func(Complex<double> x)
		{
			// Returns one of the two square roots, as chosen by the library's complex square root;
			// for example, -4 gives 2i rather than an error.
			return Complex<double>.Sqrt(x);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function,
		/// "sqrt".</returns>
		protected override string GetName()
		{
			return "sqrt";
		}
		#endregion
	}

	/// <summary>
	/// Returns the complex conjugate of a complex number.
	/// </summary>
	public class ComplexConj
		: GenericSimpleFunction<Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the complex conjugate of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The complex conjugate of x.</returns>
		protected override Complex<double> Func(Complex<double> x)
		{
			// For example, 3+4i gives 3-4i.
			return Complex<double>.Conjugate(x);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function,
		/// "conj".</returns>
		protected override string GetName()
		{
			return "conj";
		}
		#endregion
	}

	/// <summary>
	/// Returns the argument of a complex number.
	/// </summary>
	public class ComplexArg
		: GenericSimpleFunction<Complex<double>, double>
	{
		#region Methods
		/// <summary>
		/// Returns the argument of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The argument of x.</returns>
		protected override double Func(Complex<double> x)
		{
			// The result is a real angle in radians; for example, the argument of i is π/2, about
			// 1.5708.
			return Complex<double>.Arg(x);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function,
		/// "arg".</returns>
		protected override string GetName()
		{
			return "arg";
		}
		#endregion
	}

	/// <summary>
	/// Returns the exponential of a complex number.
	/// </summary>
	public class ComplexExp
		: GenericSimpleFunction<Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the exponential of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The exponential of x.</returns>
		protected override Complex<double> Func(Complex<double> x)
		{
			// Because exp(x+iy) = e^x(cos y + i sin y), the result is periodic in the imaginary
			// part with period 2π.
			return Complex<double>.Exp(x);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function.</returns>
		protected override string GetName()
		{
			// The name comes from the shared symbol table rather than a literal string, so it
			// matches the real exponential's name.
			return Symbols.Exponent;
		}
		#endregion
	}

	/// <summary>
	/// Returns the sine of a complex number.
	/// </summary>
	public class ComplexSin
		: GenericSimpleFunction<Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the sine of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The sine of x.</returns>
		protected override Complex<double> Func(Complex<double> x)
		{
			return Complex<double>.Sin(x);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function,
		/// "sin".</returns>
		protected override string GetName()
		{
			return "sin";
		}
		#endregion
	}

	/// <summary>
	/// Returns the cosine of a complex number.
	/// </summary>
	public class ComplexCos
		: GenericSimpleFunction<Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the cosine of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The cosine of x.</returns>
		protected override Complex<double> Func(Complex<double> x)
		{
			return Complex<double>.Cos(x);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function,
		/// "cos".</returns>
		protected override string GetName()
		{
			return "cos";
		}
		#endregion
	}

	/// <summary>
	/// Returns the tangent of a complex number.
	/// </summary>
	public class ComplexTan
		: GenericSimpleFunction<Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the tangent of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The tangent of x.</returns>
		protected override Complex<double> Func(Complex<double> x)
		{
			// Returns the library's complex tangent, which is periodic in the real part with
			// period π.
			return Complex<double>.Tan(x);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function,
		/// "tan".</returns>
		protected override string GetName()
		{
			return "tan";
		}
		#endregion
	}

	/// <summary>
	/// Returns the sine-hyperbolicus of a complex number.
	/// </summary>
	public class ComplexSinH
		: GenericSimpleFunction<Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the sine-hyperbolicus of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The sine-hyperbolicus of x.</returns>
		protected override Complex<double> Func(Complex<double> x)
		{
			return Complex<double>.Sinh(x);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function,
		/// "sinh".</returns>
		protected override string GetName()
		{
			return "sinh";
		}
		#endregion
	}

	/// <summary>
	/// Returns the cosine-hyperbolicus of a complex number.
	/// </summary>
	public class ComplexCosH
		: GenericSimpleFunction<Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the cosine-hyperbolicus of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The cosine-hyperbolicus of x.</returns>
		protected override Complex<double> Func(Complex<double> x)
		{
			return Complex<double>.Cosh(x);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function,
		/// "cosh".</returns>
		protected override string GetName()
		{
			return "cosh";
		}
		#endregion
	}

	/// <summary>
	/// Returns the tangent-hyperbolicus of a complex number.
	/// </summary>
	public class ComplexTanH
		: GenericSimpleFunction<Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the tangent-hyperbolicus of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The tangent-hyperbolicus of x.</returns>
		protected override Complex<double> Func(Complex<double> x)
		{
			return Complex<double>.Tanh(x);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function,
		/// "tanh".</returns>
		protected override string GetName()
		{
			return "tanh";
		}
		#endregion
	}

	/// <summary>
	/// Returns the inverse sine of a complex number.
	/// </summary>
	public class ComplexArcsin
		: GenericSimpleFunction<Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the arcsine of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The arcsine of x.</returns>
		protected override Complex<double> Func(Complex<double> x)
		{
			// Unlike the real arcsine, complex inputs outside [-1, 1] are accepted; the result
			// then has a nonzero imaginary part.
			return Complex<double>.Asin(x);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function,
		/// "arcsin".</returns>
		protected override string GetName()
		{
			return "arcsin";
		}
		#endregion
	}

	/// <summary>
	/// Returns the inverse cosine of a complex number.
	/// </summary>
	public class ComplexArccos
		: GenericSimpleFunction<Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the arccosine of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The arccosine of x.</returns>
		protected override Complex<double> Func(Complex<double> x)
		{
			// Complex inputs outside [-1, 1] are accepted, as with the complex arcsine.
			return Complex<double>.Acos(x);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function,
		/// "arccos".</returns>
		protected override string GetName()
		{
			return "arccos";
		}
		#endregion
	}

	/// <summary>
	/// Returns the inverse tangent of a complex number.
	/// </summary>
	public class ComplexArctan
		: GenericSimpleFunction<Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the arctangent of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The arctangent of x.</returns>
		protected override Complex<double> Func(Complex<double> x)
		{
			return Complex<double>.Atan(x);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function,
		/// "arctan".</returns>
		protected override string GetName()
		{
			return "arctan";
		}
		#endregion
	}

	/// <summary>
	/// Returns the base 10 logarithm of a complex number.
	/// </summary>
	public class ComplexLg
		: GenericSimpleFunction<Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the base 10 logarithm of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The base 10 logarithm of x.</returns>
		protected override Complex<double> Func(Complex<double> x)
		{
			// Divides the natural logarithm by ln 10 (about 2.302585); for example, 100 gives 2.
			// The imaginary part is scaled as well, so lg(-1) gives about 1.3644i.
			return Complex<double>.Log(x) / System.Math.Log(10.0);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function, "lg".</returns>
		protected override string GetName()
		{
			return "lg";
		}
		#endregion
	}

	/// <summary>
	/// Returns the base 2 logarithm of a complex number.
	/// </summary>
	public class ComplexLb
		: GenericSimpleFunction<Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the base 2 logarithm of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The base 2 logarithm of x.</returns>
		protected override Complex<double> Func(Complex<double> x)
		{
			// Divides the natural logarithm by ln 2 (about 0.693147); for example, 8 gives 3.
			return Complex<double>.Log(x) / System.Math.Log(2.0);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function, "lb".</returns>
		protected override string GetName()
		{
			return "lb";
		}
		#endregion
	}

	/// <summary>
	/// Returns the natural logarithm of a complex number.
	/// </summary>
	public class ComplexLn
		: GenericSimpleFunction<Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the natural logarithm of a complex number.
		/// </summary>
		/// <param name="x">The complex number.</param>
		/// <returns>The natural logarithm of x.</returns>
		protected override Complex<double> Func(Complex<double> x)
		{
			// A negative real input gives a complex result; for example, ln(-1) = πi.
			return Complex<double>.Log(x);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>A string containing the name of the function, "ln".</returns>
		protected override string GetName()
		{
			return Symbols.NaturalLogarithm;
		}
		#endregion
	}

	/// <summary>
	/// Returns the base p logarithm of a complex number.
	/// </summary>
	public class ComplexLog
		: GenericParametricFunction<Complex<double>, Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the base p logarithm of a complex number.
		/// </summary>
		/// <param name="p">The base.</param>
		/// <param name="x">The complex number.</param>
		/// <returns>The base p logarithm of x.</returns>
		protected override Complex<double> Func(Complex<double> p, Complex<double> x)
		{
			// Change of base uses the complex logarithm of both arguments; for example, base i of
			// -1 gives πi / (πi/2) = 2. A base of 1 makes the divisor zero.
			return Complex<double>.Log(x) / Complex<double>.Log(p);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// The name of this function.
		/// </summary>
		/// <returns>A string containing the name of the function, "log".</returns>
		protected override string GetName()
		{
			// The same name "log" is used by all three logarithm overloads; the argument types
			// decide which one is used.
			return "log";
		}
		#endregion
	}

	/// <summary>
	/// Returns the real base p logarithm of a complex number.
	/// </summary>
	public class RealComplexLog
		: GenericParametricFunction<double, Complex<double>, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the real base p logarithm of a complex number.
		/// </summary>
		/// <param name="p">The base.</param>
		/// <param name="x">The complex number.</param>
		/// <returns>The base p logarithm of x.</returns>
		protected override Complex<double> Func(double p, Complex<double> x)
		{
			// The divisor is a real logarithm, so a base of 1 gives a divisor of zero and a
			// negative base gives NaN.
			return Complex<double>.Log(x) / System.Math.Log(p);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// The name of this function.
		/// </summary>
		/// <returns>A string containing the name of the function, "log".</returns>
		protected override string GetName()
		{
			// Shares the name "log" with the other overloads so that a real base with a complex
			// argument resolves here.
			return "log";
		}
		#endregion
	}

	/// <summary>
	/// Returns the complex base p logarithm of a nonnegative number.
	/// </summary>
	public class ComplexRealLog
		: GenericParametricFunction<Complex<double>, double, Complex<double>>
	{
		#region Methods
		/// <summary>
		/// Returns the base p logarithm of a nonnegative real number.
		/// </summary>
		/// <param name="p">The base.</param>
		/// <param name="x">A nonnegative real number.</param>
		/// <returns>The base p logarithm of x.</returns>
		protected override Complex<double> Func(Complex<double> p, double x)
		{
			// Math.Log returns NaN for a negative x and negative infinity for zero; the numerator
			// is real, so the complex part of the result comes from the base.
			return System.Math.Log(x) / Complex<double>.Log(p);
		}
		#endregion

		#region APIElement Methods
		/// <summary>
		/// The name of this function.
		/// </summary>
		/// <returns>A string containing the name of the function, "log".</returns>
		protected override string GetName()
		{
			// Shares the name "log" with the other overloads so that a complex base with a real
			// argument resolves here.
			return "log";
		}
		#endregion
	}
}
