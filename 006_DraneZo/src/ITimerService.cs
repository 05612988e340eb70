/*
 * Exposes timer calls under the names setTimeout, setInterval, clearTimeout and clearInterval. The
 * set calls return integer ids, which are passed back to the matching clear call.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[vgw]
[obp]
[jcd(oad.All)]
internal interface ITimerService
{
    [fxe("setTimeout")]
    int SetTimeout(object handler, int timeout, object[] args);

    [fxe("clearTimeout")]
    void ClearTimeout(int timeoutId);

    [fxe("setInterval")]
    int SetInterval(object handler, int timeout, object[] args);

    [fxe("clearInterval")]
    void ClearInterval(int intervalId);
}
