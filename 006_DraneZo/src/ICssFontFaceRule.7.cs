/*
 * CSS rule variant whose only added member is its style declaration.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[ElementMarker]
[ElementName("CSSFontFaceRule")]
[ExtensionKind(ElementKind.Interface)]
internal interface ICssFontFaceRule : ICssRule
{
  ICssStyleDeclaration Style { get; }
}
