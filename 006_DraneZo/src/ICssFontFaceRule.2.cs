/*
 * Script-visible CSSFontFaceRule exposing its descriptors through a read-only style declaration.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[BindingName("CSSFontFaceRule")]
[ComPolicy(CompatibilityMode.Full)]
internal interface ICssFontFaceRule : ICssRule
{
    ICssStyleDeclaration2 Style { get; }
}
