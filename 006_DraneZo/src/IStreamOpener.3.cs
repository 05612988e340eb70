/// <summary>
/// Disposable, COM-visible opener that returns streams for two string arguments and an optional
/// int, and closes streams passed back to it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal interface IStreamOpener : System.IDisposable
{
    System.IO.Stream OpenStream(string p0, string p1);
    System.IO.Stream OpenStream(string p0, string p1, int p2);
    void CloseStream(System.IO.Stream p0);
}
