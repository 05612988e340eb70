/*
 * Script-visible CSSStyleRule exposing a read-only selector text and style declaration under their
 * DOM property names.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("CSSStyleRule")]
[Priority(PriorityLevel.Level3)]
internal interface ICssStyleRule : ICssRule
{
    [DomName("selectorText")]
    string SelectorText { get; }
    [DomName("style")]
    ICssStyleDeclaration Style { get; }
}
