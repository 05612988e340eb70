/// <summary>
/// Public Dispose forwards to an overridable hook with true; the base hook does nothing.
/// </summary>
internal abstract class DisposableBase : System.IDisposable
{
    public void Dispose()
    {
        Dispose3(true);
    }

    protected virtual void Dispose3(bool disposing)
    {
    }
}
