/// <summary>
/// Disposable cipher session that transforms byte arrays and reports its SessionInfo and a string
/// token; dispose it when done.
/// </summary>
internal interface ICipherSession : System.IDisposable
{
    byte[] Transform(byte[] data);

    SessionInfo GetSession();

    string GetToken();
}
