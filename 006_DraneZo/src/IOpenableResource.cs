/// <summary>
/// Disposable byte stream and query session with a title and a settable ready flag.
/// </summary>
internal interface IOpenableResource : zfj, IQuerySession, ByteStream, System.IDisposable
{
    string GetTitle();
    bool IsReady();
    void SetReady(bool p0);
}
