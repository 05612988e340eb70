/// <summary>
/// Holds enabled, visible and dirty flags. Construction takes enabled from the config and starts
/// hidden and dirty. ApplyFrom refreshes only enabled from a config and returns the same instance,
/// so calls can chain.
/// </summary>
internal sealed class StateFlags
{
    private bool enabled;
    private bool visible;
    private bool dirty;

    public StateFlags(Config config)
    {
        this.SetEnabled(config.IsEnabled());
        this.SetVisible(false);
        this.SetDirty(true);
    }

    internal bool GetEnabled()
    {
        return this.enabled;
    }

    internal void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    internal bool GetVisible()
    {
        return this.visible;
    }

    internal void SetVisible(bool value)
    {
        this.visible = value;
    }

    internal bool GetDirty()
    {
        return this.dirty;
    }

    internal void SetDirty(bool value)
    {
        this.dirty = value;
    }

    public StateFlags ApplyFrom(Config config)
    {
        this.SetEnabled(config.IsEnabled());
        return this;
    }
}
