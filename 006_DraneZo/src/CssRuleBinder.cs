/// <summary>
/// Exposes a CssRule to scripts as a bound element with two read-only properties: its selector
/// text, and its style wrapped through ValueConverter in the current binding context.
/// </summary>
internal sealed class CssRuleBinder : BindingBase<CssRule>
{
	public override string ElementName
	{
		get { return StringTable.GetString(-74622466); }
	}

	public override string ElementNamespace
	{
		get { return StringTable.GetString(-74799231); }
	}

	protected override void DefineMappings(BindingContext<CssRule>.PropertyBuilder desc)
	{
		desc.AddProperty(StringTable.GetString(-74799318), ValueKind.ReadOnly, a => CreateValue(a.SelectorText), null);
		desc.AddProperty(StringTable.GetString(-74876776), ValueKind.ReadOnly, GetStyle, null);
	}

	private BindingValue GetStyle(CssRule rule)
	{
		// A style that is not a DomNode2 yields null here, as does a missing one.
		DomNode2 style = (object)rule.Style as DomNode2;
		if (style == null)
		{
			return null;
		}
		return ValueConverter.FromObject(style, GetContext()).ToBindingValue();
	}
}
