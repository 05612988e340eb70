/*
 * Holds a byte array and turns it into text by formatting each byte with a decoded format string.
 * That text is its only property entry, and it reports no child nodes.
 */
using System.Text;

internal sealed class ByteSequence : IGlyphTables, INameProvider
{
    private byte[] data;
    internal ByteSequence(byte[] value) { data = value; }


    internal byte[] GetData() { return data; }


    internal void SetData(byte[] value)
    {
        data = value;
    }


    public string GetText()
    {
        StringBuilder stringBuilder = new StringBuilder();
        // The text is rebuilt on each call; an empty array gives an empty string and a null array
        // throws on enumeration.
        foreach (byte value in data) { stringBuilder.Append(string.Format(StringDecoder2.GetString(1580672682), value)); }

        return stringBuilder.ToString();
    }


    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[]
        {
            new PropertyEntry2(StringDecoder2.GetString(1580719538), this.GetText())
        };
    }


    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
