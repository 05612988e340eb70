/// <summary>
/// COM-visible, script-exposed CSS rule bound as CSSRule; type is a read-only short, cssText is the
/// only member with a setter, and parentStyleSheet and parentRule are read-only references to an
/// ICssStyleSheet and another ICssRule.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[BindingName("CSSRule")]
[Attribute2(IAttributeValue2.All)]
internal interface ICssRule
{
	[BindingName("type")]
	short Type { get; }
	[BindingName("cssText")]
	string CssText { get; set; }
	[BindingName("parentStyleSheet")]
	ICssStyleSheet ParentStyleSheet { get; }
	[BindingName("parentRule")]
	ICssRule ParentRule { get; }
}
