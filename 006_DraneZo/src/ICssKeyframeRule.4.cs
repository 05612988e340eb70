/*
 * Script-visible CSS keyframe rule exposing read-only key text and style declaration.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[SerialName("CSSKeyframeRule")]
[Provider(ProviderKind.Script)]
internal interface ICssKeyframeRule : ICssRule2
{
	string KeyText
	{
		get;
	}

	CssStyleDeclaration2 Style
	{
		get;
	}
}
