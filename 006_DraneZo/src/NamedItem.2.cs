/// <summary>
/// Exposes one mutable label as a style catalog with a single sheet and no rules.
/// </summary>
internal sealed class NamedItem : IStyleCatalog
{
	private string label;

	internal NamedItem(string value)
	{
		label = value;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	public NameValuePair2[] GetSheets()
	{
		// Builds a new array on each call, pairing a fixed table name with the label held at call
		// time.
		return new NameValuePair2[1]
		{
			new NameValuePair2(StringTable5.Lookup(-844727135), label)
		};
	}

	public ChildNode2[] GetRules()
	{
		return new ChildNode2[0];
	}
}
