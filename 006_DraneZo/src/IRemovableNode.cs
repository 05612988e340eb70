/*
 * Script-visible ChildNode interface exposing remove, which takes no arguments.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptName("ChildNode")]
[BrowserWindow]
[Flags2(DispatchKind.Interface)]
internal interface IRemovableNode
{
    [ScriptName("remove")]
    void Remove();
}
