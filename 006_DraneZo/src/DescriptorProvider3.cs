/// <summary>
/// Exposes its two stored values, an East Asian layout property and an extension list, as
/// name/value pairs in a fixed order from GetSheets, while GetRules always returns an empty array.
/// </summary>
internal sealed class DescriptorProvider3 : IStyleCatalog
{
	private EastAsianLayoutProperty eastAsianLayout;

	private ExtensionList extensions;

	public NameValuePair2[] GetSheets()
	{
		System.Collections.Generic.List<NameValuePair2> list = new System.Collections.Generic.List<NameValuePair2>();
		list.Add(new NameValuePair2(StringTable5.Lookup(-844727135), eastAsianLayout));
		list.Add(new NameValuePair2(StringTable5.Lookup(-844728622), extensions));
		return list.ToArray();
	}

	public ChildNode2[] GetRules()
	{
		return new ChildNode2[0];
	}
}
