/// <summary>
/// Exposes a Selector to scripts as a read-write selector-text member and a read-only style member.
/// The style member is registered with a null setter, so scripts can only read it.
/// </summary>
internal sealed class SelectorMap : ElementBinding<Selector>
{
	public SelectorMap(BindingContext context)
		: base(context)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string BindingName()
	{
		return StringTable.zlf(-881250189);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string DisplayName()
	{
		return StringTable.zlf(-881248258);
	}

	protected override void RegisterMembers(AttributeRegistry<Selector>.Builder builder)
	{
		builder.cxuh(StringTable.zlf(-881250235), MemberKind.ReadWrite, new global::System.Func<Selector, ScriptValue2>(GetSelectorText), new global::System.Action<Selector, ScriptValue2>(SetSelectorText));
		builder.cxuh(StringTable.zlf(-881136418), MemberKind.ReadOnly, new global::System.Func<Selector, ScriptValue2>(GetStyle), null);
	}

	private ScriptValue2 GetSelectorText(Selector target)
	{
		return cxub(target.SelectorText);
	}

	private void SetSelectorText(Selector target, ScriptValue2 value)
	{
		// Converting to string gives null for a null value, and gives text formatted with the
		// current culture for numbers.
		target.SelectorText = (string)global::System.Convert.ChangeType(value.apuz(), typeof(string));
	}

	private ScriptValue2 GetStyle(Selector target)
	{
		ElementReference style = target.Style as ElementReference;
		// A Style that is null, or that is not an ElementReference, gives scripts null instead of
		// a converted value.
		if (style == null)
		{
			return null;
		}
		return ValueConverter.dygb(style, ckio()).dyfz();
	}
}
