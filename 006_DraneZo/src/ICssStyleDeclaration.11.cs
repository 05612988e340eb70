/*
 * CSS declaration block exposed to script that enumerates as strings and reads and edits
 * properties by name. It also carries the ICssStyleProperties members.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#pragma warning disable CS1591
[ComVisible(true)]
[ElementMarker]
[ElementName("CSSStyleDeclaration")]
[ExtensionKind(ElementKind.Public)]
internal interface ICssStyleDeclaration : IEnumerable<string>, System.Collections.IEnumerable, ICssStyleProperties
{
	[ElementName("cssText")]
	string CssText
	{
		get;
		set;
	}

	[ElementName("getPropertyValue")]
	string GetPropertyValue(string propertyName);

	[ElementName("getPropertyCSSValue")]
	CssValue GetPropertyCssValue(string propertyName);

	[ElementName("removeProperty")]
	string RemoveProperty(string propertyName);

	[ElementName("getPropertyPriority")]
	string GetPropertyPriority(string propertyName);

	[ElementName("setProperty")]
	void SetProperty(string propertyName, string value);

	/// <summary>
	/// Also takes a priority string, and both forms share the script name setProperty.
	/// </summary>
	[ElementName("setProperty")]
	void SetProperty(string propertyName, string value, string priority);

	/// <summary>
	/// Named Length2 in C# but exposed to script as length.
	/// </summary>
	[ElementName("length")]
	int Length2
	{
		get;
	}

	[IndexerName("Item")]
	[ElementName("item")]
	string this[int index] { get; }

	/// <summary>
	/// Named ParentRule2 in C# but exposed as parentRule, and it may be null.
	/// </summary>
	[ElementName("parentRule")]
	[CanBeNull]
	ICssRule ParentRule2
	{
		get;
	}
}
#pragma warning restore CS1591
