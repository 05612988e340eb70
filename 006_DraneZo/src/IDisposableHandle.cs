/// <summary>
/// Handle exposing two teardown calls, Release and Close, without implementing IDisposable itself.
/// </summary>
internal interface IDisposableHandle
{
    void Release();
    void Close();
}
