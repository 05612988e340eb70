/// <summary>
/// Mode setting
/// </summary>
internal sealed class ModeSetting : RenderSettingsBase
{
    /// <summary>
    /// Whether the setting is enabled
    /// </summary>
    private bool enabled = false;

    /// <summary>
    /// Mode
    /// </summary>
    private RenderMode mode = RenderMode.Auto;

    /// <summary>
    /// A new setting starts disabled with mode Auto.
    /// </summary>
    public ModeSetting()
    {
    }

    /// <summary>
    /// The resource name is a decoded constant string.
    /// </summary>
    internal override string ResourceName()
    {
        return StringDecoder2.GetString(1580217585);
    }

    /// <summary>
    /// Returns the ImageKind2.Mode tag; no buffer is allocated here.
    /// </summary>
    internal override ImageKind2 CreateBuffer()
    {
        return ImageKind2.Mode;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled2(bool value)
    {
        enabled = value;
    }

    public RenderMode GetMode()
    {
        return mode;
    }

    public void SetMode(RenderMode value)
    {
        mode = value;
    }
}
