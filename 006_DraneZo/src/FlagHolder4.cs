/// <summary>
/// Holds one IToggle boolean that starts disabled and is read and set directly.
/// </summary>
internal sealed class FlagHolder4 : IToggle
{
    private bool enabled;
    public FlagHolder4()
    {
        this.SetEnabled(value: false);
    }
    public bool IsEnabled()
    {
        return this.enabled;
    }
    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }
}
