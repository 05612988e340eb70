/*
 * Exposes timer functions to script under the names in each ScriptName attribute. SetTimeout and
 * SetInterval return an int, and the matching clear call takes an int handle.
 */
using System.Resources;

[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[Stable]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface IScriptTimers
{
    [ScriptName("setTimeout")]
    int SetTimeout(object handler, int timeout, object[] arguments);

    [ScriptName("clearTimeout")]
    void ClearTimeout(int handle);

    [ScriptName("setInterval")]
    int SetInterval(object handler, int timeout, object[] arguments);

    [ScriptName("clearInterval")]
    void ClearInterval(int handle);
}
