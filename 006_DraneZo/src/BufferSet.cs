/*
 * Wraps each short value in its own PageElementProvider, parented to a Coordinate2 built from that
 * value. Through IGlyphTables it reports no property entries and one ConfigNode2 per buffer.
 */
using System.Collections.Generic;

internal sealed class BufferSet : IGlyphTables
{
    private PageElementProvider[] buffers;
    internal BufferSet(short[] values)
    {
        buffers = new PageElementProvider[values.Length];
        int index = 0;
        foreach (short value in values)
        {
            buffers[index] = new PageElementProvider();
            // The short is cast to uint, so in an unchecked context a value such as -1 becomes
            // 4294967295 instead of staying negative.
            buffers[index].SetParent(new Coordinate2((uint)value));
            ++index;
        }
    }


    internal PageElementProvider[] GetBuffers() { return buffers; }


    internal void SetBuffers(PageElementProvider[] value)
    {
        buffers = value;
    }


    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }


    public ConfigNode2[] GetTablesB()
    {
        List<ConfigNode2> list = new List<ConfigNode2>();
        foreach (PageElementProvider buffer in buffers) { list.Add(new ConfigNode2(StringDecoder2.GetString(1580662828), buffer)); }

        return list.ToArray();
    }
}
