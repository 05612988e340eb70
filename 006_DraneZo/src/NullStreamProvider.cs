/// <summary>
/// Implements the provider with no-ops: both open methods return null, and writing and disposing do
/// nothing.
/// </summary>
internal sealed class NullStreamProvider : ContentSource2, System.IDisposable
{
    public void Dispose()
    {
    }
    public System.IO.Stream OpenReadBuffered(string A_0, string A_1, int A_2)
    {
        return null;
    }
    public System.IO.Stream OpenRead(string A_0, string A_1)
    {
        return null;
    }
    public void WriteStream(System.IO.Stream A_0)
    {
    }
}
