internal sealed partial class ExtraStyle : IGlyphTables
{
    private ExtraStyle.TextAlignment alignment;

    internal ExtraStyle(ExtraStyle.TextAlignment value)
    {
        alignment = value;
    }

    /// <summary>
    /// Returns exactly one entry, which pairs a fixed decoded key with the name OrientationNames
    /// gives for the stored alignment.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        PropertyEntry2[] result = new PropertyEntry2[1];
        result[0] = new PropertyEntry2(StringDecoder2.GetString(1580719538), OrientationNames.GetName(alignment));
        return result;
    }

    /// <summary>
    /// This type has no ConfigNode2 tables, so it returns an empty array rather than null.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
