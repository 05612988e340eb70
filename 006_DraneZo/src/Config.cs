/*
 * Holds one enabled flag that starts true when constructed and is read or changed through its
 * getter and setter.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal sealed class Config
{
    private bool enabled;

    public Config()
    {
        SetEnabled(true);
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
