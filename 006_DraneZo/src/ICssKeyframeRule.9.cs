/*
 * A CSS rule with a key text and a ComputedStyle, both read-only and exposed to script under their
 * SvgElement names.
 */
using System.Runtime.InteropServices;


#nullable disable
#pragma warning disable CS1591
[ComVisible(true)]
[Scriptable]
[SvgElement("CSSKeyframeRule")]
[ElementKind(ApiLevel.Code)]
internal interface ICssKeyframeRule : ICssRule
{
  string KeyText { get; }

  ComputedStyle Style { get; }
}
