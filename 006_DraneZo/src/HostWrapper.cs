using System.Runtime.InteropServices;

/// <summary>
/// Exposed to COM; wraps a host control together with a mode.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Class)]
internal class HostWrapper : PlotSurface
{
    private HostControl host;

    private HostMode mode;

    public HostWrapper(HostControl host)
    {
        SetHost(host);
        // New wrappers always start in Normal mode.
        SetMode(HostMode.Normal);
    }

    public HostControl GetHost()
    {
        return host;
    }

    public void SetHost(HostControl value)
    {
        host = value;
    }

    public HostMode GetMode()
    {
        return mode;
    }

    public void SetMode(HostMode value)
    {
        mode = value;
    }
}
