/// <summary>
/// Resource provider exposing source, layout, theme, cache, settings and a readiness check.
/// </summary>
internal interface IResourceProvider3 {
    SettingsState GetSource();
    MemberKinds GetLayout();
    RenderEngine GetTheme();
    bool IsReady();
    ResourceCache GetCache();
    ProviderHandle GetSettings();
}
