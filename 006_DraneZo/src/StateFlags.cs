/// <summary>
/// Three boolean flags with plain getters and setters. The constructor takes visibility from the
/// toggle's GetEnabled and always starts the flags as not enabled and locked. Configure updates
/// only visibility from another toggle and returns the same instance.
/// </summary>
internal sealed class StateFlags
{
    private bool visible;

    private bool enabled;

    private bool locked;

    public StateFlags(FeatureToggle toggle)
    {
        SetVisible(toggle.GetEnabled());
        SetEnabled(false);
        SetLocked(true);
    }

    internal bool IsVisible()
    {
        return visible;
    }

    internal void SetVisible(bool value)
    {
        visible = value;
    }

    internal bool IsEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal bool IsLocked()
    {
        return locked;
    }

    internal void SetLocked(bool value)
    {
        locked = value;
    }

    public StateFlags Configure(FeatureToggle toggle)
    {
        SetVisible(toggle.GetEnabled());
        return this;
    }
}
