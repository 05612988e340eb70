/// <summary>
/// Abstract base that holds a binding's target, given as either a Route or an ErrorNode, plus an
/// enabled flag; a constructor sets them once through private setters, and afterward they are only
/// read.
/// </summary>
internal abstract class BindingBase
{
    protected BindingBase(Route route, bool enabled)
    {
        this.SetRoute(route);
        this.SetEnabled(enabled);
    }

    /// <summary>
    /// Leaves route at its default null, so GetRoute returns null for bindings built here, just as
    /// GetTrack does for route-based ones.
    /// </summary>
    protected BindingBase(ErrorNode track, bool enabled)
    {
        this.SetTrack(track);
        this.SetEnabled(enabled);
    }

    public Route GetRoute()
    {
        return this.route;
    }

    public ErrorNode GetTrack()
    {
        return this.track;
    }

    internal bool IsEnabled()
    {
        return this.enabled;
    }

    private void SetRoute(Route value)
    {
        this.route = value;
    }

    private void SetTrack(ErrorNode value)
    {
        this.track = value;
    }

    private void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    private Route route;

    private ErrorNode track;

    private bool enabled;
}
