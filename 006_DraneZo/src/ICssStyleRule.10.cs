/*
 * A CssRule that also exposes its selector text and style declaration, labelled with the CSSOM
 * names selectorText and style.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[vgw]
[fxe("CSSStyleRule")]
[jcd((oad)3)]
internal interface ICssStyleRule : CssRule
{
    [fxe("selectorText")]
    string SelectorText { get; }

    [fxe("style")]
    ICssStyleDeclaration Style { get; }
}
