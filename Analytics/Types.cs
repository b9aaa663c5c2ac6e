namespace Analytics
{
	/// <summary>
	/// Run time types of the core library.
	/// </summary>
	public static class Types
	{
		/// <summary>
		/// Type of the logical values.
		/// </summary>
		public static readonly System.Type BooleanType = typeof(bool);
	}
}
