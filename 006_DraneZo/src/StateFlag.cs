/// <summary>
/// Holds a single boolean that starts false until SetEnabled changes it.
/// </summary>
internal sealed class StateFlag
{
    // --- Field Declarations ---

    private bool enabled;

    // --- Method Implementations ---

    public bool GetEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
