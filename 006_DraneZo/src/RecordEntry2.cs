/*
 * An entry at a given offset and length that carries an owner table, flags, a kind, two key-index
 * maps, a start and end index, and a list of item lists. Everything is exposed read-only.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class RecordEntry2 : NamedEntry2
{
    private GlyphRangeTable owner;

    private ushort flags;

    private ushort kind;

    private KeyIndexMap firstChild;

    private KeyIndexMap secondChild;

    private int startIndex;

    private int endIndex;

    /// <summary>
    /// GetItems copies this list into a new array on each call, so callers cannot change it.
    /// </summary>
    private List<ItemList20> items = new List<ItemList20>();

    internal RecordEntry2(long offset, int length)
        : base(offset, length)
    {
    }

    public GlyphRangeTable GetOwner()
    {
        return owner;
    }

    public ushort GetFlags()
    {
        return flags;
    }

    public ushort GetKind()
    {
        return kind;
    }

    public KeyIndexMap GetFirstChild()
    {
        return firstChild;
    }

    public KeyIndexMap GetSecondChild()
    {
        return secondChild;
    }

    public int GetStartIndex()
    {
        return startIndex;
    }

    public int GetEndIndex()
    {
        return endIndex;
    }

    public ItemList20[] GetItems()
    {
        return items.ToArray();
    }

    [SpecialName]
    internal override string GetName()
    {
        // Returns the same fixed label for every instance.
        return StringDecoder2.GetString(1580479286);
    }
}
