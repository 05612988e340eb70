/// <summary>
/// Name options carrying a single text field that starts out as an empty string.
/// </summary>
internal sealed class DefaultTextHolder : NameOptions
{
	internal string text = string.Empty;

	public DefaultTextHolder()
	{
	}
}
