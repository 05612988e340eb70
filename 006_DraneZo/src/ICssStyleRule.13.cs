/*
 * Script-visible CSS style rule that adds nullable selector text and a style declaration to the
 * base rule.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptObject]
[ScriptName("CSSStyleRule")]
[ScriptAccess(ScriptAccessKind.ReadWrite)]
interface ICssStyleRule : global::ICssRule2 {
    [ScriptName("selectorText")]
    string? SelectorText { get; }

    [ScriptName("style")]
    global::ICssStyleDeclaration? Style { get; }
}
