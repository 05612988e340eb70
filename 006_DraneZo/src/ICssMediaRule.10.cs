/*
 * CSS media rule that exposes its media list and its nested rules to script.
 */
using System.Runtime.InteropServices;

#pragma warning disable CS1591
[ComVisible(true)]
[ElementMarker]
[ElementName("CSSMediaRule")]
[ExtensionKind(ElementKind.Public)]
internal interface ICssMediaRule : ICssRule
{
	[ElementName("media")]
	IStringCollection Media
	{
		get;
	}

	[ElementName("cssRules")]
	ICssRuleList CssRules
	{
		get;
	}

	/// <summary>
	/// Takes and returns long indexes, as deleteRule does, while ICssRuleList indexes with int.
	/// </summary>
	[ElementName("insertRule")]
	long InsertRule(string rule, long index);

	[ElementName("deleteRule")]
	void DeleteRule(long index);
}
#pragma warning restore CS1591
