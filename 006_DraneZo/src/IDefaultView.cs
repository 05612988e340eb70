/*
 * Script-visible window member whose defaultView property returns a document holder.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[BrowserWindow]
[Flags2(DispatchKind.Dual)]
internal interface IDefaultView : IDocumentHolder
{
    [ScriptName("defaultView")]
    IDocumentHolder DefaultView2
    {
        get;
    }
}
