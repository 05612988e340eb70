/*
 * Exposes a CSS margin rule's name and style declaration, COM-visible, under DOM member names.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[vgw]
[fxe("CSSMarginRule")]
[jcd(oad.All)]
internal interface ICssMarginRule : CssRule
{
    [fxe("name")]
    string Name { get; }

    [fxe("style")]
    ICssStyleDeclaration Style { get; }
}
