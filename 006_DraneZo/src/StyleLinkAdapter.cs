/// <summary>
/// Binds StyleLinkElement to scripts with three read-write properties: a Disabled flag, a Media
/// string and the element's Type string. Getters pass the current value to ToScriptValue. Setters
/// convert the raw script value with Convert.ChangeType to the property's type. Media's setter is
/// an inline delegate, while the other two use named methods.
/// </summary>
internal sealed class StyleLinkAdapter : ElementBinding<StyleLinkElement>
{
	public StyleLinkAdapter(BindingContext context)
		: base(context)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Key()
	{
		return StringTable.Get(-880880766);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Label()
	{
		return StringTable.Get(-880878109);
	}

	protected override void RegisterMembers(AttributeRegistry<StyleLinkElement>.Builder builder)
	{
		builder.AddProperty(StringTable.Get(-880877791), MemberKind.ReadWrite, new System.Func<StyleLinkElement, ScriptValue2>(GetDisabled), new System.Action<StyleLinkElement, ScriptValue2>(SetDisabled));
		// The inline Media setter uses the same string conversion as SetStyleType: null stays
		// null.
		builder.AddProperty(StringTable.Get(-881248304), MemberKind.ReadWrite, new System.Func<StyleLinkElement, ScriptValue2>(GetMedia), new System.Action<StyleLinkElement, ScriptValue2>(delegate(StyleLinkElement element, ScriptValue2 value)
		{
			element.Media = (string)System.Convert.ChangeType(value.GetRawValue(), typeof(string));
		}));
		builder.AddProperty(StringTable.Get(-881136263), MemberKind.ReadWrite, new System.Func<StyleLinkElement, ScriptValue2>(GetStyleType), new System.Action<StyleLinkElement, ScriptValue2>(SetStyleType));
	}

	private ScriptValue2 GetDisabled(StyleLinkElement element)
	{
		return ToScriptValue((object)element.Disabled);
	}

	/// <summary>
	/// "True" or "false" parse, and any nonzero number gives true. The string "1" throws
	/// FormatException, and null throws InvalidCastException.
	/// </summary>
	private void SetDisabled(StyleLinkElement element, ScriptValue2 value)
	{
		element.Disabled = (bool)System.Convert.ChangeType(value.GetRawValue(), typeof(bool));
	}

	private ScriptValue2 GetMedia(StyleLinkElement element)
	{
		return ToScriptValue(element.Media);
	}

	private ScriptValue2 GetStyleType(StyleLinkElement element)
	{
		return ToScriptValue(element.Type);
	}

	/// <summary>
	/// Writes the element's Type. A null raw value stores null, and other IConvertible values are
	/// stored as their text form.
	/// </summary>
	private void SetStyleType(StyleLinkElement element, ScriptValue2 value)
	{
		element.Type = (string)System.Convert.ChangeType(value.GetRawValue(), typeof(string));
	}
}
