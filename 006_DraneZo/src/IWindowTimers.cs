/*
 * Declares script-facing setTimeout and setInterval, each returning an int handle that
 * clearTimeout or clearInterval takes. The timer standard measures timeouts in milliseconds.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.Full)]
internal interface IWindowTimers
{
    [DomName("setTimeout")]
    int SetTimeout(object handler, int timeout, object[] arguments);

    [DomName("clearTimeout")]
    void ClearTimeout(int handle);

    [DomName("setInterval")]
    int SetInterval(object handler, int timeout, object[] arguments);

    [DomName("clearInterval")]
    void ClearInterval(int handle);
}
