/*
 * Exposes browser-style timers to script. setTimeout and setInterval each return an int ID, which
 * the matching clear call takes to cancel it.
 */
using System.Runtime.InteropServices;
using DraneZo.Tagged;

/// <summary>Methods for scheduling the execution of a code fragment.</summary>
[ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.All)]
internal interface ITimerHost
{
[Tag("setTimeout")]
int SetTimeout(object function, int delay, object[] arguments);
[Tag("clearTimeout")]
void ClearTimeout(int ID);
[Tag("setInterval")]
int SetInterval(object function, int delay, object[] arguments);
[Tag("clearInterval")]
void ClearInterval(int ID);
}
