/*
 * Scriptable EventListener contract whose HandleEvent method is exposed to scripts as handleEvent.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("EventListener")]
[Flags2(DispatchKind.Public)]
internal interface IEventListener
{
    [ScriptName("handleEvent")]
    void HandleEvent(ScriptEvent e);
}
