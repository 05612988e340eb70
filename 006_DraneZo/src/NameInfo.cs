/// <summary>
/// A mutable holder for a prefix, a local name and an Option2 parent. Values are stored as given,
/// null included, without checks.
/// </summary>
internal sealed class NameInfo
{
	private string prefix;

	private string localName;

	private Option2 parent;

	public string GetPrefix()
	{
		return prefix;
	}

	public void SetPrefix(string value)
	{
		prefix = value;
	}

	public string GetLocalName()
	{
		return localName;
	}

	public void SetLocalName(string value)
	{
		localName = value;
	}

	public Option2 GetParent()
	{
		return parent;
	}

	public void SetParent(Option2 value)
	{
		parent = value;
	}
}
