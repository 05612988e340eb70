/*
 * CSS rule, exposed to script as CSSCharsetRule, that adds a readable and writable encoding string
 * to ICssRule.
 */
using System.Runtime.InteropServices;

#pragma warning disable CS1591
[ComVisible(true)]
[ElementMarker]
[ElementName("CSSCharsetRule")]
[ExtensionKind(ElementKind.Public)]
internal interface ICssCharsetRule : ICssRule
{
	[ElementName("encoding")]
	string Encoding
	{
		get;
		set;
	}
}
#pragma warning restore CS1591
