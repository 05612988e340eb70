/// <summary>
/// Passes its message unchanged to the ObjectIdentifier constructor and adds nothing.
/// </summary>
sealed class TextBoxLabel : ObjectIdentifier
{
	public TextBoxLabel(string message) : base(message)
	{
	}
}
