/// <summary>
/// Holds an enabled flag and a DisplayMode3 target as plain fields with getters and setters. Both
/// start at their type defaults until set.
/// </summary>
internal sealed class ToggleStateHolder : ContextHolder7
{
    private bool enabled;
    private DisplayMode3 target;

    internal bool GetEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal DisplayMode3 GetTarget()
    {
        return target;
    }

    internal void SetTarget(DisplayMode3 value)
    {
        target = value;
    }
}
