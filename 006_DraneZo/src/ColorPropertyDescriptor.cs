/// <summary>
/// Supplies a CSS property's description to the style engine. Its static constructor fills a shared
/// lookup table once with a single entry, whose value is also returned as the default, while the
/// name and kind come from fixed lookups.
/// </summary>
internal sealed class ColorPropertyDescriptor : CssPropertyBase
{
	private static readonly LookupTable<CssValue> values;

	static ColorPropertyDescriptor()
	{
		values = new LookupTable<CssValue>();
		values.aqka(ResourceStrings.dsku(8916633), CssProperties.agxf);
	}

	public override string Name() => ResourceStrings.dsku(9259176);

	public override IPropertyKey Kind() => (IPropertyKey)337;

	public override bool IsExtended() => false;

	public override CssValue DefaultValue() => CssProperties.agxf;

	public override LookupTable<CssValue> Values() => ColorPropertyDescriptor.values;
}
