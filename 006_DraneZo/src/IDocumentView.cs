/*
 * Scriptable browser API view that exposes a read-only DefaultView2 host tagged defaultView.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.All)]
internal interface IDocumentView : IDocumentHost
{
    [Tag("defaultView")]
    IDocumentHost DefaultView2 { get; }
}
