/// <summary>
/// Holds a label, a target string and the owning TextPosition. The label can be replaced after
/// construction, while target and owner stay fixed.
/// </summary>
internal sealed class NamedBinding
{
	private string label;

	private string target;

	private TextPosition owner;

	public NamedBinding(TextPosition owner, string label, string target)
	{
		this.owner = owner;
		this.label = label;
		this.target = target;
	}

	public string Label()
	{
		return this.label;
	}

	public void Label(string value)
	{
		this.label = value;
	}

	public string Target()
	{
		return this.target;
	}

	public TextPosition Owner()
	{
		return this.owner;
	}
}
