/*
 * Script-visible CSS import rule. It exposes its href, its media list and the imported style sheet
 * as read-only properties, each with its CSSOM name.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[CssNameAttribute("CSSImportRule")]
[JsAccessAttribute(JsExposureKind.IE10)]
internal interface ICssImportRule : ICSSRule {
	[CssNameAttribute("href")]
	String Href { get; }

	[CssNameAttribute("media")]
	IStringList Media { get; }

	[CssNameAttribute("styleSheet")]
	[xso]
	IMarkup StyleSheet { get; }
}
