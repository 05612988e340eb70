/*
 * A COM-visible DOM binding named CSSFontFaceRule that adds a read-only style declaration to
 * ICssRule.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[CssName("CSSFontFaceRule")]
[Binding(DomVersion.Level3)]
internal interface ICssFontFace : ICssRule
{
    ICssStyleDeclaration Style { get; }
}
