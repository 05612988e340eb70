/*
 * COM-visible, DOM-named CSSStyleRule extending ICssRule, with read-only selectorText and a style
 * declaration.
 */
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("CSSStyleRule")]
[ComVisible(CompatibilityLevel.Full)]
internal interface ICssStyleRule : ICssRule
{
    [DomName("selectorText")]
    string SelectorText { get; }

    [DomName("style")]
    ICssStyleDeclaration Style { get; }
}
