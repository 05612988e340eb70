/// <summary>
/// Holds a label, a ConfigHandler and an enabled flag behind plain getter and setter methods with
/// no validation; the flag starts false.
/// </summary>
sealed class ConfigEntry
{
    private string label;
    private ConfigHandler handler;
    private bool enabled;

    #region Methods

    public string GetLabel() => this.label;

    public void SetLabel(string value) => label = value;

    public ConfigHandler GetHandler() => this.handler;

    public void SetHandler(ConfigHandler value) => handler = value;

    public bool IsEnabled() => this.enabled;

    public void SetEnabled(bool value) => enabled = value;

    #endregion
}
