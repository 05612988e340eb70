/*
 * COM-visible DOM rule serialized as CSSMarginRule, extending ICssRule2 with read-only name and
 * style.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[SerialName("CSSMarginRule")]
[Provider(ProviderKind.Dom)]
internal interface ICSSMarginRule : ICssRule2
{
	[SerialName("name")]
	string Name
	{
		get;
	}

	[SerialName("style")]
	CssStyleDeclaration2 Style
	{
		get;
	}
}
