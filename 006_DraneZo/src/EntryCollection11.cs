/*
 * Wraps block properties together with a list of layout entries. GetEntry returns null for any
 * index.
 */
using System.Collections.Generic;

internal sealed class EntryCollection11 : LayoutBase3
{
    private List<ILayoutNode2> entries;

    public EntryCollection11(BlockProperties properties, List<ILayoutNode2> entries)
        : base((TreeNodeBase)properties)
    {
        this.entries = entries;
    }

    public CounterNode GetEntry(int index)
    {
        return null;
    }
}
