/// <summary>
/// Disposable, script-visible stream factory that creates streams by name and extension, optionally
/// with an int hash, and releases them.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[pmt((kar)3)]
internal interface IStreamProvider : System.IDisposable
{
    System.IO.Stream CreateStream(string name, string ext);
    System.IO.Stream CreateStream(string name, string ext, int hash);
    void ReleaseStream(System.IO.Stream stream);
}
