/*
 * Reports one of two StringDecoder2 strings as display text and as name, chosen by the flag fixed
 * at construction, and exposes no tables.
 */
#nullable disable

internal sealed class FlaggedComponent(bool a) : IGlyphTables, INameProvider
{
    private readonly bool flag = a;

    public string GetDisplayText()
    {
        if (!this.flag)
            return StringDecoder2.GetString(1580717535);
        return StringDecoder2.GetString(1580669102);
    }

    /// <summary>
    /// Each call returns a new empty array, never null.
    /// </summary>
    public PropertyEntry2[] GetTablesA() => new PropertyEntry2[0];

    public ConfigNode2[] GetTablesB() => new ConfigNode2[0];

    public string GetName()
    {
        if (!this.flag)
            return StringDecoder2.GetString(1580706923);
        return StringDecoder2.GetString(1580726572);
    }
}
