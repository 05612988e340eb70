/*
 * Script-visible CSS rule, named CSSMarginRule, that exposes a margin rule's read-only name and
 * style declaration.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true), 
    DomBinding, 
    CssName("CSSMarginRule"), 
    Binding(DomVersion.Level3)]
    internal interface ICssMarginRule : ICssRule
    {
        [CssName("name")]
        string Name { get; }

        [CssName("style")]
        ICssStyleDeclaration Style { get; }
    }
