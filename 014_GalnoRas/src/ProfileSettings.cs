internal sealed class ProfileSettings
{
    private bool enabled;

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
