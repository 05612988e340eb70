/*
 * Provides a COM-visible plot surface that adds a host context, a mode, a settings object and an
 * active flag to its base. Each of these is kept in a private field with plain get and set
 * methods. The width and height overrides forward unchanged to the base class.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
class ServiceHost3 : PlotSurface
{
    private HostContext host;
    private HostMode mode;
    private FlagHolder3 settings;
    private bool active;

    public ServiceHost3(HostContext a) : base()
    {
        // A new host starts in Shared mode and active, with a FlagHolder3 of its own.
        SetHost(a);
        SetMode(HostMode.Shared);
        SetSettings(new FlagHolder3());
        SetActive(true);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Quantity3 GetWidth()
    {
        return base.GetWidth();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetWidth(Quantity3 a)
    {
        base.SetWidth(a);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Quantity3 GetHeight()
    {
        return base.GetHeight();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetHeight(Quantity3 a)
    {
        base.SetHeight(a);
    }

    public HostContext GetHost()
    {
        return host;
    }

    public void SetHost(HostContext a)
    {
        host = a;
    }

    public HostMode GetMode()
    {
        return mode;
    }

    public void SetMode(HostMode a)
    {
        mode = a;
    }

    public FlagHolder3 GetSettings()
    {
        return settings;
    }

    /// <summary>
    /// This setter is private, so only the constructor assigns the settings object. Callers can
    /// still read it through GetSettings.
    /// </summary>
    private void SetSettings(FlagHolder3 a)
    {
        settings = a;
    }

    public bool IsActive()
    {
        return active;
    }

    public void SetActive(bool a)
    {
        active = a;
    }
}
