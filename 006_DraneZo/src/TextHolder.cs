/// <summary>
/// Mutable string box whose ToString returns the held text, empty by default.
/// </summary>
internal sealed class TextHolder
{
	internal string text = string.Empty;
	
	public TextHolder()
	{
	}
	
	public override string ToString()
	{
		return text;
	}
}
