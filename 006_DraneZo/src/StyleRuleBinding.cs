/// <summary>
/// Exposes a style rule to scripts with two read-only properties: the selector text as a plain
/// value and the style wrapped as an object.
/// </summary>
internal sealed class StyleRuleBinding : StylePropertyGroupBase<CssStyleRule>
{
	public override string TypeName
	{
		get
		{
			return ResourceStrings.GetString(990687056);
		}
	}
	public override string ElementName
	{
		get
		{
			return ResourceStrings.GetString(990597423);
		}
	}
	protected override void DefineMembers(PropertyCollectionBase<CssStyleRule>.PropertyRegistrar builder)
	{
		builder.AddProperty(ResourceStrings.GetString(990597508), ValueKind.Readable, new PropertyGetter<CssStyleRule, CssValue>(GetSelectorText), null);
		builder.AddProperty(ResourceStrings.GetString(990416438), ValueKind.Readable, new PropertyGetter<CssStyleRule, CssValue>(GetStyle), null);
	}
	private CssValue GetSelectorText(CssStyleRule rule)
	{
		return CreateValue(rule.SelectorText);
	}
	private CssValue GetStyle(CssStyleRule rule)
	{
		// The as-cast makes a style that is not a FormInfo read as null, the same as a rule that
		// has no style.
		FormInfo style = (object)rule.Style as FormInfo;
		if (style == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(style, GetContext()).CreateResult();
	}
}
