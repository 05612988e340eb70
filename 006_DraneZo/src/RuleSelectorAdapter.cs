/// <summary>
/// Exposes a StyleRule to scripts through two read-only properties. The selector text goes straight
/// to ToScriptValue, and the style is wrapped as an element reference. Key and Label come from
/// StringTable. No setters are registered, so scripts cannot change either value through this
/// binding.
/// </summary>
internal sealed class RuleSelectorAdapter : ElementBinding<StyleRule>
{
	public RuleSelectorAdapter(BindingContext context)
		: base(context)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Key()
	{
		return StringTable.Get(-881249911);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Label()
	{
		return StringTable.Get(-881248258);
	}

	protected override void RegisterMembers(AttributeRegistry<StyleRule>.Builder builder)
	{
		builder.AddProperty(StringTable.Get(-881250235), MemberKind.ReadOnly, new System.Func<StyleRule, ScriptValue2>(GetSelectorText), (System.Action<StyleRule, ScriptValue2>)null);
		builder.AddProperty(StringTable.Get(-881136418), MemberKind.ReadOnly, new System.Func<StyleRule, ScriptValue2>(GetStyle), (System.Action<StyleRule, ScriptValue2>)null);
	}

	private ScriptValue2 GetSelectorText(StyleRule rule)
	{
		return ToScriptValue(rule.SelectorText);
	}

	private ScriptValue2 GetStyle(StyleRule rule)
	{
		// The style is converted with as. A style that is null or not an ElementReference gives a
		// null script value rather than an exception.
		ElementReference style = (object)rule.Style as ElementReference;
		if (style == null)
		{
			return (ScriptValue2)null;
		}
		return ValueConverter.Wrap(style, GetContext()).ToValue();
	}
}
