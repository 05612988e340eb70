/*
 * COM-visible interface extending ICssRule with three read-only properties, each tagged with a DOM
 * property name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropMarker]
[DomProperty("CSSImportRule")]
[ComVersion(ComVersion.Version3)]
internal interface ICssImportRule : ICssRule
{
	[DomProperty("href")]
	string Href { get; }

	[DomProperty("media")]
	IStringList Media { get; }

	/// <summary>
	/// This property also carries a Browser attribute, which the other two do not.
	/// </summary>
	[DomProperty("styleSheet")]
	[Browser]
	CSSStyleSheet StyleSheet { get; }
}
