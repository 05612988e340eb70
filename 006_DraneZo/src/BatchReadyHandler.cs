/*
 * Delegate type, visible to COM, that receives a list of byc items together with a glh value.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;

[ComVisible(true)]
[InterfaceVersion((VersionKind)3)]
delegate void BatchReadyHandler(IList<byc> p0, glh p1);
