/*
 * Exposes to script the read-only traversal properties firstElementChild, lastElementChild,
 * previousElementSibling, nextElementSibling and childElementCount; the first, second and last map
 * to C# names ending in 2.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[BrowserWindow]
[Flags2(DispatchKind.Inspectable)]
internal interface IElementTraversal
{
    [ScriptName("firstElementChild")]
    [qss]
    HtmlElement FirstElementChild2 { get; }

    [ScriptName("lastElementChild")]
    [qss]
    HtmlElement LastElementChild2 { get; }

    [ScriptName("previousElementSibling")]
    HtmlElement PreviousElementSibling { get; }

    [ScriptName("nextElementSibling")]
    HtmlElement NextElementSibling { get; }

    [ScriptName("childElementCount")]
    int ChildElementCount2 { get; }
}
