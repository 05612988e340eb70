/*
 * Script-exposed CSS keyframe rule with read-only key text and a style declaration.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[BindingName("CSSKeyframeRule")]
[Attribute2(IAttributeValue2.All)]
internal interface ICssKeyframeRule : ICssRule
{
    string KeyText { get; }

    ICssStyleDeclaration Style { get; }
}
