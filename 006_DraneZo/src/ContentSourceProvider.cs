internal sealed partial class ContentSourceProvider : IGlyphTables
{
    private ContentSourceProvider.ProviderOptions options;

    internal ContentSourceProvider(ContentSourceProvider.ProviderOptions options)
    {
        this.options = options;
    }

    internal ContentSourceProvider.ProviderOptions GetOptions()
    {
        return options;
    }

    internal void SetOptions(ContentSourceProvider.ProviderOptions options)
    {
        this.options = options;
    }

    /// <summary>
    /// Returns exactly one entry. The entry pairs a decoded key with the name that BlendModeNames
    /// derives from the current options, so a later SetOptions call changes what this returns.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        PropertyEntry2[] entries = new PropertyEntry2[1];
        entries[0] = new PropertyEntry2(StringDecoder2.GetString(1580719538), BlendModeNames.ToName(options));
        return entries;
    }

    /// <summary>
    /// Always returns a new empty array, never null.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
