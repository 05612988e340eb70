/// <summary>
/// Mutable text holder whose kind, as reported to the base class, is always 3.
/// </summary>
internal sealed class StyleLabel : KeyProvider
{
	public StyleLabel()
	{
	}

	public string Text()
	{
		return this.text;
	}

	public void Text(string value)
	{
		this.text = value;
	}

	public override byte GetKind()
	{
		return 3;
	}

	private string text;
}
