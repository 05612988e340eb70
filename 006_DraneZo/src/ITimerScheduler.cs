/*
 * Script-facing timer API: setTimeout and setInterval take a handler, a delay and extra arguments
 * and return an int handle, which clearTimeout and clearInterval take back.
 */
using System.Runtime.InteropServices;

[DomInterface]
[Bindable]
[ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level1 | VersionLevel.Level2)]
internal interface ITimerScheduler
{
	[JsName("setTimeout")]
	int SetTimeout(object handler, int timeout, object[] arguments);

	[JsName("clearTimeout")]
	void ClearTimeout(int handle);

	[JsName("setInterval")]
	int SetInterval(object handler, int timeout, object[] arguments);

	[JsName("clearInterval")]
	void ClearInterval(int handle);
}
