/// <summary>
/// Style catalog that lists one named sheet, backed by its scaled value, and no rules.
/// </summary>
internal sealed class ResourceProvider : IStyleCatalog
{
	public NameValuePair2[] GetSheets()
	{
		return new NameValuePair2[]
		{
			new NameValuePair2(StringTable5.Lookup(-844727135), (IValueHolder)this.scaledValue)
		};
	}

	public ChildNode2[] GetRules()
	{
		return new ChildNode2[0];
	}

	private ScaledValue scaledValue;
}
