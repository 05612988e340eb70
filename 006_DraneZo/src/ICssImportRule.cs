/// <summary>
/// COM-visible, scriptable CSSImportRule binding exposing a read-only href, a media list and an
/// exposed styleSheet.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("CSSImportRule")]
[Scope(ElementKind.All)]
internal interface ICssImportRule : ICssRule
{
	[Tag("href")]
	string Href3
	{
		get;
	}

	[Tag("media")]
	IStringList Media
	{
		get;
	}

	[Tag("styleSheet")]
	[Exposed]
	StyleSheet StyleSheet2
	{
		get;
	}
}
