/*
 * Script-visible CSSPageRule with a readable and writable selectorText and a read-only style
 * declaration.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("CSSPageRule")]
[Flags2(DispatchKind.Interface)]
internal interface ICssPageRule : SourceLocation
{
    [ScriptName("selectorText")]
    string SelectorText { get; set; }

    [ScriptName("style")]
    ICssStyleDeclaration Style { get; }
}
