/// <summary>
/// Registers a fixed list of setting keys, all of the Page kind, and reports PageSettings as the
/// settings type and the registry's default type as the host type.
/// </summary>
internal sealed class SettingsDefaults : SettingsBase {
    /// <summary>
    /// Runs once before the class is first used, so settingsType already holds PageSettings when
    /// SettingsType is called.
    /// </summary>
    static SettingsDefaults() {
        settingsType = typeof(PageSettings);
    }
    /// <summary>
    /// Each of the fourteen keys is resolved through KeyResolver first and then registered, in the
    /// listed order.
    /// </summary>
    public override void RegisterDefaults() {
        Register(KeyResolver.Resolve(-1220840581), SettingKind.Page);
        Register(KeyResolver.Resolve(-1221386050), SettingKind.Page);
        Register(KeyResolver.Resolve(-1221385931), SettingKind.Page);
        Register(KeyResolver.Resolve(-1221385960), SettingKind.Page);
        Register(KeyResolver.Resolve(-1221542487), SettingKind.Page);
        Register(KeyResolver.Resolve(-1220840600), SettingKind.Page);
        Register(KeyResolver.Resolve(-1220840678), SettingKind.Page);
        Register(KeyResolver.Resolve(-1220840693), SettingKind.Page);
        Register(KeyResolver.Resolve(-1220840652), SettingKind.Page);
        Register(KeyResolver.Resolve(-1220840667), SettingKind.Page);
        Register(KeyResolver.Resolve(-1221385376), SettingKind.Page);
        Register(KeyResolver.Resolve(-1221203260), SettingKind.Page);
        Register(KeyResolver.Resolve(-1220844681), SettingKind.Page);
        Register(KeyResolver.Resolve(-1221565887), SettingKind.Page);
    }
    public override System.Type SettingsType() {
        return settingsType;
    }
    /// <summary>
    /// Reads HostRegistry on every call instead of caching its value.
    /// </summary>
    protected override System.Type HostType() {
        return HostRegistry.DefaultHostType;
    }
}
