namespace Analytics.Operators
{
	/// <summary>
	/// Class that represents an unary operator whose operation has a non-determined return type.
	/// </summary>
	public abstract class UnarySpecialOperator : UnaryOperator
	{ }
}
