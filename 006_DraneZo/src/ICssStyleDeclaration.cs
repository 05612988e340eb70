/*
 * Scriptable CSSStyleDeclaration binding that enumerates property names as strings and also
 * implements IStyleDeclaration. Each member carries a Tag naming its script-side counterpart,
 * covering cssText, property lookup and removal, priority, length, item and parentRule.
 */
using System.Collections;
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("CSSStyleDeclaration")]
[Scope(ElementKind.All)]
internal interface ICssStyleDeclaration : IEnumerable<string>, IEnumerable, IStyleDeclaration
{
	[Tag("cssText")]
	string CssText
	{
		get;
		set;
	}

	[Tag("getPropertyValue")]
	string GetPropertyValue(string propertyName);

	[Tag("getPropertyCSSValue")]
	CssValue3 GetPropertyCssValue(string propertyName);

	[Tag("removeProperty")]
	string RemoveProperty(string propertyName);

	[Tag("getPropertyPriority")]
	string GetPropertyPriority(string propertyName);

	[Tag("setProperty")]
	void SetProperty(string propertyName, string value);

	/// <summary>
	/// Both SetProperty overloads map to the one script name setProperty; this one adds the
	/// priority argument.
	/// </summary>
	[Tag("setProperty")]
	void SetProperty(string propertyName, string value, string priority);

	[Tag("length")]
	int Length3
	{
		get;
	}

	[Tag("item")]
	string this[int index]
	{
		get;
	}

	[Tag("parentRule")]
	[Exposed]
	ICssRule ParentRule2
	{
		get;
	}
}
