/// <summary>
/// Exposes CSSText as a read-write member and CSSValueType as a read-only one, both under keys from
/// StringTable.zlf. Only ElementName is overridden, so NamespaceUri is whatever ElementBinding
/// itself returns.
/// </summary>
internal sealed class CssStyleElementMap : ElementBinding<CssStyleElement> {
	public CssStyleElementMap(BindingContext context) : base(context) {
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName() {
		return StringTable.zlf(-881250242);
	}

	protected override void RegisterMembers(AttributeRegistry<CssStyleElement>.Builder builder) {
		builder.cxuh(StringTable.zlf(-881249929), MemberKind.ReadWrite, new System.Func<CssStyleElement, ScriptValue2>(GetCssText), new System.Action<CssStyleElement, ScriptValue2>(SetCssText));
		builder.cxuh(StringTable.zlf(-881249706), MemberKind.ReadOnly, new System.Func<CssStyleElement, ScriptValue2>(GetCssValueType), (System.Action<CssStyleElement, ScriptValue2>)null);
	}

	private ScriptValue2 GetCssText(CssStyleElement element) {
		return cxub(element.CSSText);
	}

	private void SetCssText(CssStyleElement element, ScriptValue2 value) {
		// The new text is assigned only after the conversion returns, so a throwing conversion
		// leaves CSSText as it was.
		element.CSSText = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
	}

	private ScriptValue2 GetCssValueType(CssStyleElement element) {
		return cxub((object)element.CSSValueType);
	}
}
