/*
 * Script-visible CSS keyframe rule exposing its read-only key text and style declaration.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("CSSKeyframeRule")]
[Priority(PriorityLevel.Level3)]
internal interface ICssKeyframeRule : ICssRule
{
    string KeyText { get; }
    ICssStyleDeclaration Style { get; }
}
