/*
 * Script-facing font-face rule exposed as CSSFontFaceRule, whose only addition to ICssRule2 is its
 * read-only Style declaration.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[SerialName("CSSFontFaceRule")]
[Provider(ProviderKind.Shared)]
internal interface ICssFontFaceRule : ICssRule2 {
    CssStyleDeclaration2 Style {
        get;
    }
}
