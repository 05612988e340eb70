/// <summary>
/// Supplies fixed extension content: one settings object created with the provider, an always-empty
/// layer list, and a single table entry that wraps those same settings under a name from the string
/// table.
/// </summary>
internal sealed class ExtensionProvider : IContentSource2
{
    private ExtensionSettings settings = new ExtensionSettings();

    public ExtensionProvider()
    {
    }

    public ExtensionSettings GetSettings()
    {
        return settings;
    }

    public ExtensionPart[] GetLayers()
    {
        return new ExtensionPart[0];
    }

    public ExtensionEntry[] GetTables()
    {
        ExtensionEntry[] entries = new ExtensionEntry[1];
        entries[0] = new ExtensionEntry(StringTable2.GetString(734842369), (IContentSource2)settings);
        return entries;
    }
}
