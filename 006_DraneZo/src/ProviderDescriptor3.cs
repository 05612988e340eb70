/// <summary>
/// Catalog with no sheets and one rule that pairs a fixed name with the settings read at call time,
/// so SetSettings changes the result of later GetRules calls.
/// </summary>
internal sealed class ProviderDescriptor3 : IStyleCatalog
{
    private TextValue settings = new TextValue(StringTable5.Lookup(-844726744));

    public TextValue GetSettings()
    {
        return settings;
    }

    public void SetSettings(TextValue value)
    {
        settings = value;
    }

    public NameValuePair2[] GetSheets()
    {
        return new NameValuePair2[0];
    }

    public ChildNode2[] GetRules()
    {
        return new ChildNode2[1]
        {
            new ChildNode2(StringTable5.Lookup(-844747219), settings)
        };
    }
}
