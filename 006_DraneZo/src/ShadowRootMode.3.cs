/*
 * Script-visible shadow root mode, exposed to script as open and closed; Open is 0 and is
 * therefore the default.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scriptable]
[ScriptName("ShadowRootMode")]
[Flags2(DispatchKind.All)]
internal enum ShadowRootMode : int {
    [ScriptName("open")]
    Open = 0,
    [ScriptName("closed")]
    Closed = 1
}
