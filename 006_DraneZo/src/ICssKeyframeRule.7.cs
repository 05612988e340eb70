/*
 * Script-visible CSS keyframe rule with read-only key text and style declaration.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementMarker]
[ElementName("CSSKeyframeRule")]
[ExtensionKind(ElementKind.Script)]
internal interface ICssKeyframeRule : ICssRule
{
    string KeyText { get; }

    ICssStyleDeclaration Style { get; }
}
