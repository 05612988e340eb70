/*
 * Script-visible timer API mirroring setTimeout, setInterval and their clear calls; each set call
 * returns an integer handle that the matching clear call takes.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[yov]
[Provider(ProviderKind.Script)]
internal interface ITimerHost
{
	[SerialName("setTimeout")]
	int SetTimeout(object handler, int timeout, object[] arguments);

	[SerialName("clearTimeout")]
	void ClearTimeout(int handle);

	[SerialName("setInterval")]
	int SetInterval(object handler, int timeout, object[] arguments);

	[SerialName("clearInterval")]
	void ClearInterval(int handle);
}
