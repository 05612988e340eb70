/*
 * Script-visible CSS rule, named CSSStyleRule, that exposes a read-only selector text and style
 * declaration.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true), 
    DomBinding, 
    CssName("CSSStyleRule"), 
    Binding(DomVersion.Level3)]
    internal interface ICssStyleRule : ICssRule
    {
        [CssName("selectorText")]
        string SelectorText { get; }

        [CssName("style")]
        ICssStyleDeclaration Style { get; }
    }
