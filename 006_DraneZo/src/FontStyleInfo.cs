/*
 * Holds a list of items, each pairing a tree node with an integer index fixed at construction.
 * GetItems hands back the live list itself, so callers fill and read it directly.
 */
using System.Collections.Generic;

internal sealed class FontStyleInfo
{
    private List<ItemInfo> items = new List<ItemInfo>();

    internal List<ItemInfo> GetItems()
    {
        return items;
    }

    internal sealed class ItemInfo
    {
        private ITreeNode source;

        private int index;

        public ItemInfo(ITreeNode source, int index)
        {
            this.source = source;
            this.index = index;
        }

        internal ITreeNode GetSource()
        {
            return source;
        }

        internal int GetIndex()
        {
            return index;
        }
    }

    public FontStyleInfo()
    {
    }
}
