/*
 * DOM-bound keyframe rule interface that adds key text and a style declaration to the general
 * rule.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[CssName("CSSKeyframeRule")]
[Binding(DomVersion.Level3)]
internal interface CssRule : ICssRule
{
  string KeyText { get; }

  ICssStyleDeclaration Style { get; }
}
