/// <summary>
/// COM-visible timer host with the script names setTimeout, clearTimeout, setInterval and
/// clearInterval. Both set methods return an int, and both clear methods take one.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[ptc]
[pmt(kar.All)]
internal interface ITimerHost
{
    [odl("setTimeout")]
    int SetTimeout(object p0, int p1, object[] p2);
    [odl("clearTimeout")]
    void ClearTimeout(int p0);
    [odl("setInterval")]
    int SetInterval(object p0, int p1, object[] p2);
    [odl("clearInterval")]
    void ClearInterval(int p0);
}
