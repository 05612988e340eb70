/// <summary>
/// Describes a CSS property whose shared table holds two entries, the first also serving as the
/// default. Resolve tries apis first and calls the base resolver only when that returns null. A
/// length or percentage below zero in its own unit throws an error carrying its CSS text, so -2px
/// fails while 0px or 5% pass. Any other result, including null, is returned unchanged.
/// </summary>
internal sealed class ShorthandPropertyDescriptor : CssPropertyBase
{
	private static readonly LookupTable<CssValue> values;

	static ShorthandPropertyDescriptor()
	{
		values = new LookupTable<CssValue>();
		values.aqka(ResourceStrings.dsku(8939967), CssProperties.agxi);
		values.aqka(ResourceStrings.dsku(9225257), CssProperties.aian);
	}

	public override string Name() => ResourceStrings.dsku(8917196);

	public override IPropertyKey Kind() => (IPropertyKey)199;

	public override bool IsExtended() => false;

	public override CssValue DefaultValue() => CssProperties.agxi;

	public override LookupTable<CssValue> Values() => ShorthandPropertyDescriptor.values;

	public override CssValue Resolve(IPropertyValue value, IStyleEngine engine)
	{
		CssValue resolved = this.apis(value, engine);
		if (resolved == null)
		{
			resolved = base.Resolve(value, engine);
		}
		CssNumericValue numeric = resolved as CssNumericValue;
		if (numeric != null)
		{
			bool isLengthOrPercentage = numeric is CssLengthValue || numeric is CssPercentageValue;
			if (isLengthOrPercentage)
			{
				if (numeric.GetFloat(numeric.PrimitiveType) < 0f)
				{
					throw CssErrors.fwgt(numeric.CSSText);
				}
			}
		}
		return resolved;
	}
}
