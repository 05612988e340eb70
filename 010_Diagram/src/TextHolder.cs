/// <summary>
/// Holds a text value.
/// </summary>
internal sealed class TextHolder : ConstantBase
{
	/// <summary>
	/// The held text.
	/// </summary>
	public string Text;

	/// <summary>
	/// Initializes a new instance with the given text.
	/// </summary>
	/// <param name="text">The text.</param>
	public TextHolder(string text)
	{
		Text = text;
	}
}
