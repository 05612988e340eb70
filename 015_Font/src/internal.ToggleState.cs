/// <summary>
/// Holds one boolean flag that is false after construction, with a plain getter and setter.
/// </summary>
internal sealed class ToggleState : StateBase
{
    private bool enabled;
    public ToggleState() { SetEnabled(false); }
    public bool GetEnabled() { return enabled; }
    public void SetEnabled(bool value) { enabled = value; }
}
