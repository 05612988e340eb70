/*
 * Scriptable, COM-visible host exposing its document view to script under the name document.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[InterfaceVersion(VersionKind.Version3)]
internal interface IDocumentHost
{
    [JsName("document")]
    IDocumentView Document
    {
        get;
    }
}
