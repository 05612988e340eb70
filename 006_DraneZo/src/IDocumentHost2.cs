/*
 * Scriptable, COM-visible host exposing one read-only Document3 property, tagged with the DomName
 * document.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IDocumentHost2
{
    [DomName("document")]
    IDocumentViewProvider Document3
    {
        get;
    }
}
