/*
 * COM-visible holder of one boolean flag, false until SetEnabled changes it and read through
 * IsEnabled.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.Low)]
internal sealed class ToggleState
{
    private bool enabled;

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
