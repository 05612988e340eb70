/// <summary>
/// Style declaration contract exposed under CSSOM member names, whose property names can be walked
/// by enumeration or by integer index.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exclude]
[SerialName("CSSStyleDeclaration")]
[Provider(ProviderKind.Full)]
internal interface CssStyleDeclaration2 : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssStyleDeclaration
{
	[SerialName("cssText")]
	string CssText { get; set; }

	[SerialName("getPropertyValue")]
	string GetPropertyValue(string propertyName);

	/// <summary>
	/// Exposed as getPropertyCSSValue even though the member is called GetValueByName.
	/// </summary>
	[SerialName("getPropertyCSSValue")]
	CssValue GetValueByName(string propertyName);

	[SerialName("removeProperty")]
	string RemoveProperty(string propertyName);

	[SerialName("getPropertyPriority")]
	string GetPriority(string propertyName);

	[SerialName("setProperty")]
	void SetProperty(string propertyName, string value);

	/// <summary>
	/// Carries the same exposed name as SetProperty, so the two overloads differ only by the extra
	/// priority argument.
	/// </summary>
	[SerialName("setProperty")]
	void SetPropertyWithPriority(string propertyName, string value, string priority);

	[SerialName("length")]
	int Length2 { get; }

	[System.Runtime.CompilerServices.IndexerName("Item")]
	[SerialName("item")]
	string this[int index] { get; }

	[SerialName("parentRule")]
	[pcp]
	ICssRule2 ParentRule2 { get; }
}
