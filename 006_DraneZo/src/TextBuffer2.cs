/// <summary>
/// Wraps a mutable string, empty by default, that ToString returns as it is.
/// </summary>
internal sealed class TextBuffer2
{
	internal string text = string.Empty;

	public override string ToString()
	{
		return text;
	}
}
