/// <summary>
/// Holds culture, language-name, label, formatter, source and enabled settings for a builder. It
/// starts from the current thread's culture, and the language name follows from the culture unless
/// a caller has set it. Flags record which of the two values were set on purpose, and the order of
/// setter calls decides the final language name.
/// </summary>
internal sealed class CultureSettingsBuilder : BuilderBase, ICultureSettings, IParentNode
{
    private string culture;
    private string languageName;
    private bool hasExplicitCulture;
    private bool hasExplicitName;
    private Document4 formatter;
    private SourceFileList source;
    private PropertyResult child;
    private string label;
    private bool isEnabled;

    public CultureSettingsBuilder(IBuilderFactory factory)
    {
        SetSource(new SourceFileList(factory));
        SetChild(PropertyResult.None);
        culture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
        // hasExplicitName is still false here, so the language name is always derived from the
        // thread culture.
        UpdateLanguageName(culture);
        SetEnabled(true);
    }

    public Document4 GetFormatter() => formatter;

    public void Formatter(Document4 value) => formatter = value;

    public SourceFileList Source() => source;

    private void SetSource(SourceFileList value) => source = value;

    public PropertyResult GetChild() => child;

    public void SetChild(PropertyResult value) => child = value;

    public string Label() => label;

    public void Label(string value) => label = value;

    public string Culture() => culture;

    /// <summary>
    /// Marks the culture as explicit and derives a new language name. If LanguageName(string) was
    /// already called, the earlier explicit name is kept.
    /// </summary>
    public void Culture(string value)
    {
        culture = value;
        hasExplicitCulture = true;
        UpdateLanguageName(value);
    }

    public string LanguageName() => languageName;

    /// <summary>
    /// Once this is called, no later culture change will overwrite the language name.
    /// </summary>
    public void LanguageName(string value)
    {
        languageName = value;
        hasExplicitName = true;
    }

    /// <summary>
    /// Uses the WebName of the encoding that EncodingLookup finds for the culture name as the
    /// language name.
    /// </summary>
    private void UpdateLanguageName(string cultureName)
    {
        if (!hasExplicitName)
            languageName = EncodingLookup.GetEncodingByAlias(cultureName).WebName;
    }

    internal bool HasExplicitCulture() => hasExplicitCulture;

    internal bool HasExplicitName() => hasExplicitName;

    public bool IsEnabled() => isEnabled;

    public void SetEnabled(bool value) => isEnabled = value;
}
