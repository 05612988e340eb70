/*
 * DOM-exposed CSSStyleRule giving read-only access to its selector text and style declaration.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomName("CSSStyleRule")]
[Exposure(ExposureLevel.All)]
internal interface ICssStyleRule : ICssRule {
    [DomName("selectorText")]
    string SelectorText {
        get;
    }
    [DomName("style")]
    ICssStyleDeclaration Style {
        get;
    }

}
