/// <summary>
/// COM-visible, script-exposed CSS import rule bound as CSSImportRule; it extends ICssRule with
/// three read-only members, bound to the script names href, media and styleSheet, giving the href
/// string, a string list of media and an ICssStyleSheet.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[BindingName("CSSImportRule")]
[Attribute2(IAttributeValue2.All)]
internal interface ICssImportRule : ICssRule
{
	[BindingName("href")]
	string Href { get; }
	[BindingName("media")]
	IStringList2 Media { get; }
	[BindingName("styleSheet")]
	[DomMethod]
	ICssStyleSheet StyleSheet { get; }
}
