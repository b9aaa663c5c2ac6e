/*
 * The texts and characters the library writes and reads: special values, brackets, assignment,
 * the names of the constants and of the exponential and natural logarithm functions.
 */
namespace Analytics
{
	/// <summary>
	/// Library symbols.
	/// </summary>
	public static class Symbols
	{
		/// <summary>
		/// Texts of the special values; the infinity and NaN texts are those the invariant number
		/// format reads.
		/// </summary>
		public const string ZeroString = "0", UnitString = "1", InfinityString = "Infinity", NaNName = "NaN";

		/// <summary>
		/// Brackets around the arguments of a function.
		/// </summary>
		public const string FunctionLeftBracket = "(", FunctionRightBracket = ")";

		/// <summary>
		/// Separates a definition from its value.
		/// </summary>
		public const string AssignmentOperator = "=";

		/// <summary>
		/// Text of a missing value.
		/// </summary>
		public const string NullValue = "null";

		/// <summary>
		/// Maps a variable to the expression that replaces it.
		/// </summary>
		public const string FunctionSign = "->";

		/// <summary>
		/// Text of an operation that has no sign of its own.
		/// </summary>
		public const string NotDefinedSign = "?";

		/// <summary>
		/// Names of the exponential and natural logarithm functions.
		/// </summary>
		public const string Exponent = "exp", NaturalLogarithm = "ln";

		/// <summary>
		/// Names of Euler's number and of pi.
		/// </summary>
		public const string EulerString = "e", PiString = "Pi";

		/// <summary>
		/// Subscript digits 0 to 9.
		/// </summary>
		public const string SubscriptDigits = "\u2080\u2081\u2082\u2083\u2084\u2085\u2086\u2087\u2088\u2089";

		/// <summary>
		/// The Greek capital letters Alpha to Omega, followed by the small letters alpha to omega.
		/// </summary>
		public const string GreekLetters = "ΑΒΓΔΕΖΗΘΙΚΛΜΝΞΟΠΡΣΤΥΦΧΨΩαβγδεζηθικλμνξοπρστυφχψω";
	}
}
