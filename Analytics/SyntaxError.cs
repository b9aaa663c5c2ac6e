namespace Analytics
{
	/// <summary>
	/// A syntax error found in a formula text.
	/// </summary>
	public class SyntaxError
	{
		protected string description;

		public SyntaxError(string aDescription)
		{
			description = aDescription;
		}

		/// <summary>
		/// What is wrong, and where.
		/// </summary>
		public string Description
		{
			get { return description; }
		}
	}
}
