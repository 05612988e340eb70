/*
 * Declares a COM-visible event handler delegate that takes a sender object and a ScriptEvent.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.Public)]
internal delegate void ActionEventHandler(object sender, ScriptEvent e);
