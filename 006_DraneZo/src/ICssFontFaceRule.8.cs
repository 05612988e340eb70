/*
 * A CSS rule whose declarations are read through a ComputedStyle with no setter; it is marked for
 * COM and script access.
 */
using System.Runtime.InteropServices;


#nullable disable
#pragma warning disable CS1591
[ComVisible(true)]
[Scriptable]
[SvgElement("CSSFontFaceRule")]
[ElementKind(ApiLevel.Code)]
internal interface ICssFontFaceRule : ICssRule
{
  ComputedStyle Style { get; }
}
