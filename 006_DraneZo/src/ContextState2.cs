/// <summary>
/// Mutable pair of a string label and an ItemHolder source, read and written through plain
/// accessors.
/// </summary>
internal sealed class ContextState2
{
	private string label;

	private ItemHolder source;

	public string GetLabel()
	{
		return this.label;
	}

	public void SetLabel(string value)
	{
		this.label = value;
	}

	public ItemHolder GetSource()
	{
		return this.source;
	}

	public void SetSource(ItemHolder value)
	{
		this.source = value;
	}
}
