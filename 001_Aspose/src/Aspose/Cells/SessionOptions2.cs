/*
 * Bundles a timeout in milliseconds, a connection handler and active and locked flags, each with
 * plain get and set methods.
 */
namespace Aspose.Cells;

internal sealed class SessionOptions2
{
    /// <summary>
    /// New instances start with a 2000 ms timeout, isActive true, isLocked false and no handler.
    /// </summary>
    private int timeoutMs = 2000;
    private ConnectionHandler handler;
    private bool isActive = true;
    private bool isLocked;

    internal SessionOptions2()
    {
    }

    /// <summary>
    /// Overwrites all four fields with the values from b, so b must not be null.
    /// </summary>
    internal void CopyFrom(SessionOptions2 b)
    {
        timeoutMs = b.timeoutMs;
        handler = b.handler;
        isActive = b.isActive;
        isLocked = b.isLocked;
    }

    public int GetTimeoutMs()
    {
        return timeoutMs;
    }

    public void SetTimeoutMs(int value)
    {
        timeoutMs = value;
    }

    public ConnectionHandler GetHandler()
    {
        return handler;
    }

    public void SetHandler(ConnectionHandler value)
    {
        handler = value;
    }

    public bool GetIsActive()
    {
        return isActive;
    }

    public void SetIsActive(bool value)
    {
        isActive = value;
    }

    public bool GetIsLocked()
    {
        return isLocked;
    }

    public void SetIsLocked(bool value)
    {
        isLocked = value;
    }
}
