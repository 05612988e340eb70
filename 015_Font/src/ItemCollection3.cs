/*
 * Holds a list of RenderState items for a table at a given offset. The list starts empty. GetItem
 * indexes it directly, so an index outside 0 to GetCount() - 1 throws ArgumentOutOfRangeException.
 */
using System.Collections.Generic;

internal sealed class ItemCollection3 : GlyphTableBase
{
    private List<RenderState> items;

    internal ItemCollection3(long offset)
        : base(offset)
    {
        this.items = new List<RenderState>();
    }

    public int GetCount()
    {
        return this.items.Count;
    }

    public RenderState GetItem(int index)
    {
        return this.items[index];
    }

    /// <summary>
    /// Holds two ushort values as mutable public fields.
    /// </summary>
    private sealed class Pair
    {
        public ushort First;
        public ushort Second;

        public Pair(ushort first, ushort second)
        {
            this.First = first;
            this.Second = second;
        }
    }
}
