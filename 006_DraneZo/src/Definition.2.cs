internal sealed class Definition : TextBase
{
	private string text;

	public string GetText()
	{
		// Never returns null; a missing text becomes empty on read.
		if (text == null)
		{
			text = string.Empty;
		}
		return text;
	}

	public void SetText(string properties)
	{
		text = properties;
	}
}
