/// <summary>
/// Wraps one ContextSettings built from the default resource source and set to shared mode,
/// enabled, with a BufferedTextWriter. The accessors forward to it under different names: primary
/// and backup map to the primary and secondary font, secondary maps to the layout, and enabled maps
/// to the visible flag rather than the enabled flag set in the constructor. Only the host formatter
/// is kept in this class instead of in the settings.
/// </summary>
internal sealed class SettingsHolder2
{
    private readonly ContextSettings settings;
    private ITextFormatter host;

    public SettingsHolder2()
    {
        settings = ContextSettings.CreateDefault(ResourceContext2.CreateFromDefaultSource());
        settings.SetMode(StoreMode.Shared);
        settings.SetIsEnabled(true);
        settings.SetWriter(new BufferedTextWriter());
    }

    public IConnectionFactory GetPrimary()
    {
        return settings.GetPrimaryFont();
    }

    public void SetPrimary(IConnectionFactory value)
    {
        settings.SetPrimaryFont(value);
    }

    public IResourceSource3 GetSecondary()
    {
        return settings.GetLayout();
    }

    public void SetSecondary(IResourceSource3 value)
    {
        settings.SetLayout(value);
    }

    public IConnectionFactory GetBackup()
    {
        return settings.GetSecondaryFont();
    }

    public void SetBackup(IConnectionFactory value)
    {
        settings.SetSecondaryFont(value);
    }

    public bool IsEnabled()
    {
        return settings.GetIsVisible();
    }

    public void SetEnabled(bool value)
    {
        settings.SetIsVisible(value);
    }

    public ITextFormatter GetHost()
    {
        return host;
    }

    public void SetHost(ITextFormatter value)
    {
        host = value;
    }

    internal ContextSettings GetSettings()
    {
        return settings;
    }
}
