/// <summary>
/// Style declaration exposed to script as CSSStyleDeclaration, with each member bound to the script
/// name in its BindingName; its property names can also be enumerated as strings.
/// </summary>
[BindingName("CSSStyleDeclaration")]
[Attribute2((IAttributeValue2)3)]
[Exposed]
[System.Runtime.InteropServices.ComVisible(true)]
internal interface ICssStyleDeclaration : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssStyle
{
	[BindingName("cssText")]
	string CssText
	{
		get;
		set;
	}

	[BindingName("getPropertyValue")]
	string GetPropertyValue(string property);

	[BindingName("getPropertyCSSValue")]
	ContextItem GetPropertyCssValue(string property);

	[BindingName("removeProperty")]
	string RemoveProperty(string property);

	[BindingName("getPropertyPriority")]
	string GetPropertyPriority(string property);

	[BindingName("setProperty")]
	void SetProperty(string property, string value);

	/// <summary>
	/// Shares the script name setProperty with SetProperty; this overload adds a priority string as
	/// a third argument.
	/// </summary>
	[BindingName("setProperty")]
	void SetPropertyWithPriority(string property, string value, string priority);

	[BindingName("length")]
	int Length2
	{
		get;
	}

	/// <summary>
	/// Bound to script as item and compiled under the indexer name Item, which is how other .NET
	/// languages see it.
	/// </summary>
	[BindingName("item")]
	[System.Runtime.CompilerServices.IndexerName("Item")]
	string this[int index]
	{
		get;
	}

	[BindingName("parentRule")]
	[DomMethod]
	ICssRule ParentRule2
	{
		get;
	}
}
