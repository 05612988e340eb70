/*
 * Script-exposed setTimeout and setInterval and their clear methods. Each set call returns an int
 * handle that the matching clear call takes.
 */
using System.Runtime.InteropServices;

/// <summary>Interface for window timers.</summary>
[ComVisible(true)]
[Exposed]
[Css]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface IWindowTimers
{
  /// <summary>
  /// As in the DOM timers API, timeout is in milliseconds.
  /// </summary>
  [DomName("setTimeout")]
  int SetTimeout(object handler, int timeout, object[] arguments);

  [DomName("clearTimeout")]
  void ClearTimeout(int handle);

  [DomName("setInterval")]
  int SetInterval(object handler, int timeout, object[] arguments);

  [DomName("clearInterval")]
  void ClearInterval(int handle);
}
