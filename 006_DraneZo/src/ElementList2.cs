/*
 * Read-only view over a ChainWriter array that can be counted, indexed, enumerated and written as
 * text, each item writing itself with a fixed separator between neighbours.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

internal sealed class ElementList2 : IEnumerable<ChainWriter>
{
    private readonly ChainWriter[] items;

    public ElementList2(ChainWriter[] items)
    {
        this.items = items;
    }

    public static readonly ElementList2 Empty = new ElementList2(new ChainWriter[0]);

    /// <summary>
    /// Count, the indexer, enumeration and text output all dereference the array, so a list built
    /// with null must be checked here first.
    /// </summary>
    public bool IsNull()
    {
        return items == null;
    }

    public int Count()
    {
        return items.Length;
    }

    internal ChainWriter this[int index]
    {
        get { return items[index]; }
    }

    public string ToText()
    {
        StringBuilder builder = StringBuilderPool.Rent();
        AppendTo(builder);
        string text = builder.ToString();
        // The builder goes back to the pool only after its text has been copied into a string.
        StringBuilderPool.Return(builder);
        return text;
    }

    internal void AppendTo(StringBuilder builder)
    {
        int count = items.Length;
        if (count == 0)
            return;
        for (int i = 0; i < count; i++)
        {
            ChainWriter item = items[i];
            // The separator precedes every item but the first: three items give item, separator,
            // item, separator, item.
            if (i != 0)
                builder.Append(StringDecoder2.GetString(1580704150));
            item.AppendTo(builder);
        }
    }

    public IEnumerator<ChainWriter> GetEnumerator()
    {
        return ((IEnumerable<ChainWriter>)items).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
