/// <summary>
/// A mutable boolean flag that stays false until SetEnabled changes it.
/// </summary>
internal sealed class ToggleState
{
    private bool enabled;

    internal bool IsEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }
}
