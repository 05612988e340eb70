/// <summary>
/// Script-exposed CSS media rule that binds its media list, its rule list, and the insertion and
/// deletion of rules by index to their script names.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("CSSMediaRule")]
[ElementType(ElementKind.Exposed)]
internal interface ICssMediaRule : ICssRule
{
	[BindingName("media")]
	IStringCollection Media { get; }

	[BindingName("cssRules")]
	ICssRuleList CssRules { get; }

	[BindingName("insertRule")]
	long InsertRule(string rule, long index);

	[BindingName("deleteRule")]
	void DeleteRule(long index);
}
