/// <summary>
/// Holds one on/off flag that starts enabled until SetEnabled changes it.
/// </summary>
internal sealed class FeatureSwitch
{
    private bool enabled = true;

    public FeatureSwitch()
    {
    }

    public bool IsEnabled() { return this.enabled; }
    public void SetEnabled(bool value) { this.enabled = value; }
}
