/*
 * Exposes a document object to browser script under the name document.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[BrowserWindow]
internal interface IDocumentHolder {
    [ScriptName("document")]
    IDefaultView Document3 {
        get;
    }
}
