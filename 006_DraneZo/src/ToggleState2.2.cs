/*
 * Holds a single enabled flag behind a getter and setter, exposed to COM.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[PriorityAttribute((PriorityLevel)3)]
internal sealed class ToggleState2 : HostBase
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
