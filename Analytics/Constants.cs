namespace Analytics
{
	/// <summary>
	/// A class that contains library's constants.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// Integers comparison precision.
		/// </summary>
		public static readonly double IntegerValuePrecision = 1e-08;

		/// <summary>
		/// Reals comparison precision.
		/// </summary>
		public static readonly double RealConstantPrecision = 1e-10;
		
		/// <summary>
		/// Values comparison precision.
		/// </summary>
		public static readonly double RealEqualityPrecision = 1e-14;
	}
}
