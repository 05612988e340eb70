/*
 * Script-facing CSSStyleDeclaration that also enumerates strings. BindingName gives each member
 * its DOM name, so the C# names may differ from the names scripts use.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[BindingName("CSSStyleDeclaration")]
[ComPolicy(CompatibilityMode.All)]
internal interface ICssStyleDeclaration2 : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssStyleDeclaration
{
	[BindingName("cssText")]
	string CssText
	{
		get;
		set;
	}

	[BindingName("getPropertyValue")]
	string GetPropertyValue(string p0);

	[BindingName("getPropertyCSSValue")]
	CssValue GetPropertyCssValue(string p0);

	[BindingName("removeProperty")]
	string RemoveProperty(string p0);

	[BindingName("getPropertyPriority")]
	string GetPropertyPriority(string p0);

	[BindingName("setProperty")]
	void SetProperty(string p0, string p1);

	/// <summary>
	/// Shares the setProperty binding with the two-argument overload; the third string is the only
	/// thing that separates them.
	/// </summary>
	[BindingName("setProperty")]
	void SetProperty(string p0, string p1, string p2);

	/// <summary>
	/// Scripts see this as length, although the C# name is Length2.
	/// </summary>
	[BindingName("length")]
	int Length2
	{
		get;
	}

	/// <summary>
	/// IndexerName makes the indexer's CLR property name ItemAt, while scripts reach it as item.
	/// </summary>
	[global::System.Runtime.CompilerServices.IndexerName("ItemAt")]
	[BindingName("item")]
	string this[int p0]
	{
		get;
	}

	[BindingName("parentRule")]
	[JsNullable]
	ICssRule ParentRule2
	{
		get;
	}
}
