/// <summary>
/// Presents a style declaration block to script under the name CSSStyleDeclaration. It enumerates
/// as strings and offers two kinds of access: whole-text access through cssText, and per-property
/// get, set, remove and priority lookups.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("CSSStyleDeclaration")]
[ElementType(ElementKind.Interface)]
internal interface ICSSStyleDeclaration : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssStyleDeclaration
{
	[BindingName("cssText")]
	string CssText
	{
		get;
		set;
	}

	[BindingName("getPropertyValue")]
	string GetPropertyValue(string propertyName);

	[BindingName("getPropertyCSSValue")]
	ColorValue GetPropertyCSSValue(string propertyName);

	[BindingName("removeProperty")]
	string RemoveProperty(string propertyName);

	[BindingName("getPropertyPriority")]
	string GetPropertyPriority(string propertyName);

	[BindingName("setProperty")]
	void SetProperty(string propertyName, string value);

	/// <summary>
	/// Shares the script name setProperty with the two-argument overload above and adds a priority
	/// string.
	/// </summary>
	[BindingName("setProperty")]
	void SetProperty(string propertyName, string value, string priority);

	/// <summary>
	/// Named Length2 in C#, but script sees it as length.
	/// </summary>
	[BindingName("length")]
	int Length2
	{
		get;
	}

	/// <summary>
	/// IndexerName makes the C# indexer appear as Item, while script reaches it as item; it returns
	/// a string by position.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	[BindingName("item")]
	string this[int index]
	{
		get;
	}

	/// <summary>
	/// Named ParentRule2 in C# and bound as parentRule; it is get-only and carries the
	/// ExecutionHint attribute.
	/// </summary>
	[BindingName("parentRule")]
	[ExecutionHint]
	ICssRule ParentRule2
	{
		get;
	}
}
