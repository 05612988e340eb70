/*
 * Script-facing contract named CSSPageRule that extends ICssRule, with a settable selectorText and
 * a read-only style declaration.
 */
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomName("CSSPageRule")]
[Exposure(ExposureLevel.All)]
internal interface IStyleRule : ICssRule
{
    [DomName("selectorText")]
    string SelectorText { get; set; }

    [DomName("style")]
    ICssStyleDeclaration Style { get; }
}
