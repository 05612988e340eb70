/// <summary>
/// Declares getters for settings, template, renderer, cache, entries and provider of one document.
/// </summary>
internal interface IDocumentContext
{
    SettingsState GetSettings();
    DocumentTemplate GetDocumentTemplate();
    RenderEngine GetRenderer();
    CacheStore GetCache();
    EntrySource<EntryValue> GetEntries();
    ProviderHandle GetProvider();
}
