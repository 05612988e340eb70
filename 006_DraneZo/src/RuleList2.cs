/*
 * Wraps a NodeWriter array for indexing, enumeration and rendering, writing each item in order
 * with a separator from the string table between neighbours.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class RuleList2 : IEnumerable<NodeWriter>
{
    /// <summary>
    /// One shared empty instance; the constructor keeps the given array itself rather than a copy.
    /// </summary>
    public static readonly RuleList2 Empty = new RuleList2(new NodeWriter[0]);

    private readonly NodeWriter[] array;

    public RuleList2(NodeWriter[] array)
    {
        this.array = array;
    }

    public bool IsNull()
    {
        return this.array == null;
    }

    /// <summary>
    /// Count, the indexer and AppendTo dereference the array, so check IsNull first when the list
    /// may wrap null.
    /// </summary>
    public int Count()
    {
        return this.array.Length;
    }

    internal NodeWriter this[int index]
    {
        get
        {
            return array[index];
        }
    }

    public string ToCssString()
    {
        StringBuilder buffer = StringBuilderPool.funb();
        AppendTo(buffer);
        // The string is read before func receives the builder, so nothing reads it after it goes
        // back to the pool.
        string result = buffer.ToString();
        StringBuilderPool.func(buffer);
        return result;
    }

    internal void AppendTo(StringBuilder buf)
    {
        int mediaListLength = array.Length;
        if (mediaListLength == 0)
        {
            return;
        }
        for (int i = 0; i < mediaListLength; i++)
        {
            NodeWriter mediaQuery = array[i];
            // Three items render as A, separator, B, separator, C; no separator leads or trails.
            if (i != 0)
            {
                buf.Append(StringTable5.Lookup(-844758424));
            }
            mediaQuery.Render(buf);
        }
    }

    public IEnumerator<NodeWriter> GetEnumerator()
    {
        return ((IEnumerable<NodeWriter>) array).GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        IEnumerator<NodeWriter> enu = GetEnumerator();
        return enu;
    }
}
