using System;
using Extreme.Mathematics;
using Analytics;

namespace ExtremeAnalytics.Evaluation
{
	/// <summary>
	/// Class to register literals that are specific to the Extreme Optimization Libraries.
	/// </summary>
	public static class Literals
	{
		#region Static members
		/// <summary>
		/// The single character to use for index 0.
		/// </summary>
		public static readonly char ZeroIndex = Symbols.SubscriptDigits[0];

		/// <summary>
		/// The single character to use for index 1.
		/// </summary>
		public static readonly char OneIndex = Symbols.SubscriptDigits[1];

		/// <summary>
		/// The string that indicates the index of a logarithm.
		/// </summary>
		public static readonly string LogarithmIndex = "log";

		/// <summary>
		/// The name of the beta function.
		/// </summary>
		public static readonly string BetaName =
			Symbols.GreekLetters[1].ToString();

		/// <summary>
		/// The name of the gamma function.
		/// </summary>
		public static readonly string GammaName =
			Symbols.GreekLetters[2].ToString();

		/// <summary>
		/// The name of the incomplete gamma function.
		/// </summary>
		public static readonly string GammaLowerName =
			Symbols.GreekLetters[26].ToString();

		/// <summary>
		/// The name of the digamma function.
		/// </summary>
		public static readonly string DigammaName =
			Symbols.GreekLetters[46].ToString();

		/// <summary>
		/// The name of the error function.
		/// </summary>
		public static readonly string ErrorName
			= "erf";

		/// <summary>
		/// The name of the complementary error function.
		/// </summary>
		public static readonly string ErrorComplementaryName
			= "erfc";

		/// <summary>
		/// The name of the inverse error function.
		/// </summary>
		public static readonly string ErrorInverseName
			= "erf_1";

		/// <summary>
		/// The modified Bessel function of the first kind.
		/// </summary>
		public static readonly string BesselIName = "I";

		/// <summary>
		/// The Bessel function of the first kind.
		/// </summary>
		public static readonly string BesselJName = "J";

		/// <summary>
		/// The modified Bessel function of the second kind.
		/// </summary>
		public static readonly string BesselKName = "K";

		/// <summary>
		/// The Bessel function of the second kind.
		/// </summary>
		public static readonly string BesselYName = "Y";

		/// <summary>
		/// The modified Bessel function of the first kind of order 0.
		/// </summary>
		public static readonly string BesselI0Name
			= BesselIName + ZeroIndex;

		/// <summary>
		/// The Bessel function of the first kind of order 0.
		/// </summary>
		public static readonly string BesselJ0Name
			= BesselJName + ZeroIndex;

		/// <summary>
		/// The modified Bessel function of the second kind of order 0.
		/// </summary>
		public static readonly string BesselK0Name
			= BesselKName + ZeroIndex;

		/// <summary>
		/// The Bessel function of the second kind of order 0.
		/// </summary>
		public static readonly string BesselY0Name
			= BesselYName + ZeroIndex;
		/// <summary>
		/// The modified Bessel function of the first kind of order 1.
		/// </summary>
		public static readonly string BesselI1Name
			= BesselIName + OneIndex;

		/// <summary>
		/// The Bessel function of the first kind of order 1.
		/// </summary>
		public static readonly string BesselJ1Name
			= BesselJName + OneIndex;

		/// <summary>
		/// The modified Bessel function of the second kind of order 1.
		/// </summary>
		public static readonly string BesselK1Name
			= BesselKName + OneIndex;

		/// <summary>
		/// The Bessel function of the second kind of order 1.
		/// </summary>
		public static readonly string BesselY1Name
			= BesselYName + OneIndex;
		#endregion

		#region Literal methods
		/// <summary>
		/// Determines whether a literal is complex.
		/// </summary>
		/// <param name="literal"></param>
		/// <returns></returns>
		public static bool IsComplex(
			string literal)
		{
			// The parsed value is discarded; only the success of the parse decides whether the
			// literal is complex.
			Complex<double> c;
			// Parsing uses the invariant culture, as real literals do, so the decimal separator is
			// '.' on every machine.
			return Utilities.IsComplex(literal, System.Globalization.CultureInfo.InvariantCulture, out c);
		}

		/// <summary>
		/// Evaluates a literal as a complex number.
		/// </summary>
		/// <param name="literal"></param>
		/// <param name="t"></param>
		/// <returns></returns>
		public static object EvaluateComplex(
			string literal,
			out Type t)
		{
			// Both outputs start as null so that a literal that does not parse yields a null
			// result and a null type, never a stale value.
			t = null;
			object result = null;
			Complex<double> c;
			// This must use the same culture as IsComplex, otherwise a literal accepted by the
			// check could fail here and return null.
			if (Utilities.IsComplex(literal, System.Globalization.CultureInfo.InvariantCulture, out c))
			{
				// The complex value is boxed into the object result; callers must read the type
				// from t rather than infer it from the object.
				result = c;
				// The reported type is the registered complex type, which lets the evaluator pick
				// complex overloads for this literal.
				t = ExtremeAnalytics.Types.ComplexType;
			}
			return result;
		}
		#endregion
	}
}
