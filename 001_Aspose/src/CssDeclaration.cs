/// <summary>
/// Holds a mutable label and tag pair, read and replaced through same-named getter and setter
/// methods.
/// </summary>
internal sealed class CssDeclaration
{
	public CssDeclaration(string label, string tag)
	{
		this.label = label;
		this.tag = tag;
	}

	public string Label()
	{
		return this.label;
	}

	public void Label(string value)
	{
		this.label = value;
	}

	public string Tag()
	{
		return this.tag;
	}

	public void Tag(string value)
	{
		this.tag = value;
	}

	private string label;

	private string tag;
}
