/*
 * Exposes to script, as CSSStyleRule, a rule's read-only selector text and its style declaration.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("CSSStyleRule")]
[Flags2(DispatchKind.Inspectable)]
internal interface ICSSStyleRule : SourceLocation
{
    [ScriptName("selectorText")]
    string SelectorText { get; }

    [ScriptName("style")]
    ICssStyleDeclaration Style { get; }
}
