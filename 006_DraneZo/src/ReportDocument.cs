/// <summary>
/// Holds a report's title, a page source and three flag components, each with get and set
/// accessors, and exposes them as property entries. GetTablesA builds five entries in a fixed
/// order: the title; the secondary, primary and tertiary flags as display text; and the page source
/// converted by FormatConverter. The first four share an empty first field and the same trailing
/// decoded string, while the fifth uses its own decoded strings. Flags start as
/// FlaggedComponent(false) and the title starts null, so a fresh instance puts null in the first
/// entry. GetTablesB always returns an empty array.
/// </summary>
internal sealed class ReportDocument : IGlyphTables
{
    private CapStyle2 pageSource;
    private string title;
    private FlaggedComponent primaryFlags = new FlaggedComponent(false);
    private FlaggedComponent secondaryFlags = new FlaggedComponent(false);
    private FlaggedComponent tertiaryFlags = new FlaggedComponent(false);

    internal CapStyle2 GetPageSource()
    {
        return pageSource;
    }

    internal void SetPageSource(CapStyle2 value)
    {
        pageSource = value;
    }

    internal FlaggedComponent GetPrimaryFlags()
    {
        return primaryFlags;
    }

    internal void SetPrimaryFlags(FlaggedComponent value)
    {
        primaryFlags = value;
    }

    internal FlaggedComponent GetSecondaryFlags()
    {
        return secondaryFlags;
    }

    internal void SetSecondaryFlags(FlaggedComponent value)
    {
        secondaryFlags = value;
    }

    internal string GetTitle()
    {
        return title;
    }

    internal void SetTitle(string value)
    {
        title = value;
    }

    internal FlaggedComponent GetTertiaryFlags()
    {
        return tertiaryFlags;
    }

    internal void SetTertiaryFlags(FlaggedComponent value)
    {
        tertiaryFlags = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        PropertyEntry2[] entries = new PropertyEntry2[5];
        entries[0] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580717684), title, StringDecoder2.GetString(1580717596));
        entries[1] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580275549), secondaryFlags.GetDisplayText(), StringDecoder2.GetString(1580717596));
        entries[2] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580275536), primaryFlags.GetDisplayText(), StringDecoder2.GetString(1580717596));
        entries[3] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580275558), tertiaryFlags.GetDisplayText(), StringDecoder2.GetString(1580717596));
        entries[4] = new PropertyEntry2(StringDecoder2.GetString(1580717662), StringDecoder2.GetString(1580275575), FormatConverter.FormatToText(pageSource), StringDecoder2.GetString(1580665939));
        return entries;
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
