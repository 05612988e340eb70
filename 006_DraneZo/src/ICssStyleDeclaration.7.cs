/*
 * Script-facing CSS declaration block in which every member carries a JsName giving the name
 * scripts see, so C# names such as Length2 and ParentRule2 surface as length and parentRule.
 * Properties are read, set, removed and queried for priority by name. The block can be enumerated
 * as strings or replaced wholesale through cssText.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[JsName("CSSStyleDeclaration")]
[ComInterfaceKind((VersionLevel)3)]
internal interface ICssStyleDeclaration : IEnumerable<string>, IEnumerable, ICssStyleDeclaration2
{
	[JsName("cssText")]
	string CssText { get; set; }

	[JsName("getPropertyValue")]
	string GetPropertyValue(string propertyName);

	[JsName("getPropertyCSSValue")]
	CssValue GetPropertyCssValue(string propertyName);

	[JsName("removeProperty")]
	string RemoveProperty(string propertyName);

	[JsName("getPropertyPriority")]
	string GetPropertyPriority(string propertyName);

	[JsName("setProperty")]
	void SetProperty(string propertyName, string value);

	/// <summary>
	/// Both SetProperty overloads map to the single script name setProperty; this three-argument
	/// form adds a priority string.
	/// </summary>
	[JsName("setProperty")]
	void SetProperty(string propertyName, string value, string priority);

	[JsName("length")]
	int Length2 { get; }

	/// <summary>
	/// The indexer is exposed to scripts as item and returns a string for a numeric index.
	/// </summary>
	[JsName("item")]
	string this[int index] { get; }

	[JsName("parentRule")]
	[jxj]
	ICssRule ParentRule2 { get; }
}
