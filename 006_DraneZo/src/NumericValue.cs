/// <summary>
/// Wraps a mutable long and exposes it as text: GetName returns its decimal string, GetTablesA
/// returns one PropertyEntry2 pairing a decoded key with that string, and GetTablesB always returns
/// an empty array.
/// </summary>
internal sealed class NumericValue : IGlyphTables, INameProvider
{
    long number;

    /// <summary>
    /// Internal constructor.
    /// </summary>
    internal NumericValue(long value)
    {
        number = value;
    }

    internal long GetValue()
    {
        return number;
    }

    internal void SetValue(long value)
    {
        number = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new[] { new PropertyEntry2(StringDecoder2.GetString(1580719538), number.ToString())};
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }

    public string GetName()
    {            
        return number.ToString();
    }
}
