/*
 * Holds an ordered list of child elements and is itself a child element, so lists can nest.
 * Through the ChildElement interface it reports no item of its own, presents itself as the list,
 * and answers false and true to its two flag queries. Lookups return null instead of throwing on
 * an empty list or a bad index. ApplyToEach and the node getters cast each entry to ItemBase.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
abstract partial class NodeList : List<ChildElement>,ChildElement
{
    public virtual void OnChanged(bool changed)
    {
    }

    public bool MatchesNode(NodeList other)
    {
        // A failed match runs __na25d8c143503b5b8ddb743ee before false is returned; a successful
        // match skips it.
        if (__n4bf0b900f6ee677e74ac8791(other))
            return true;
        __na25d8c143503b5b8ddb743ee();
        return false;
    }

    public bool MatchesNode(NodeList other, bool flag, ElementContext context)
    {
        if (__n4bf0b900f6ee677e74ac8791(other, flag, context))
        {
            return true;
        }
        __na25d8c143503b5b8ddb743ee();
        return false;
    }

    public void ApplyToEach(xk context)
    {
        using (List<ChildElement>.Enumerator enumerator = GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                // Every entry must be an ItemBase; any other ChildElement makes this cast throw.
                ItemBase item = (ItemBase)enumerator.Current;
                // Each item's value is rebuilt by handing context a new euk made from the context
                // and the item's current dxdz() value, then stored back with dxea.
                item.dxea(context.__n2e33ccf08fb423bf2d5cafef(new euk(context, item.dxdz())));
            }
        }
    }

    public ItemBase GetLastNode()
    {
        if (Count == 0)
            return null;
        
        return (ItemBase)this[Count - 1];
    }

    public ChildElement PopLast()
    {
        if (Count == 0)
            return null;
        // Reads the last entry before removing it so it can be returned.
        ChildElement last = this[Count - 1];
        int lastIndex = Count - 1;
        RemoveAt(lastIndex);
        return last;
    }

    public ItemBase GetNodeAt(int index)
    {
        if(index>=Count||index<0)
            return null;
        
        return (ItemBase)this[index];
    }

    protected int FindFirstBreak()
    {
        if (Count == 0)
            return -1;
        return FindFirstBreak(0);
    }

    /// <summary>
    /// Scans from start for the first item whose check succeeds and returns the index just before
    /// it. For example, checks [false, false, true] from 0 stop at 2 and return 1. If start itself
    /// succeeds, or nothing succeeds, start is returned; in the no-success case the loop ends on
    /// the last, failing item. An empty list or an out-of-range start gives -1.
    /// </summary>
    internal int FindFirstBreak(int start)
    {
        if (Count == 0 || start < 0 || start >= Count)
            return -1;
        //Ilk basarili olani al
        ItemBase item = null;
        int index = start;
        int count = Count;

        for (; index < count; index++)
        {
            item = GetNodeAt(index);
            if (item.__ncc1da821cf5bec6fd0e564cf())
                break;
        }

        if (index != start)
        {
            if (item != null && item.__ncc1da821cf5bec6fd0e564cf())
                return index - 1;
        }

        return start;
    }

    public override string ToString()
    {
        // Output is an opening token, then each entry's text joined by a separator token, then a
        // closing token. An empty list gives only the two tokens.
        StringBuilder text = new StringBuilder(StringTable.aavq(244268717));
        for (int i = 0; i < Count; i++)
        {
            text.Append(this[i]);
            if (i != Count - 1)
                text.Append(StringTable.aavq(243326127));
        }
        text.Append(StringTable.aavq(244268724));
        return text.ToString();
    }

    ItemBase ChildElement.__n4bb09615d39493845a306355()
    {
        return null;
    }

    NodeList ChildElement.__n563db06b4c54fba1733634b4()
    {
        return this;
    }

    bool ChildElement.__n975977a05f6f7215fd7d054b()
    {
        return false;
    }

    bool ChildElement.__nb81655d240adbc78e4747cb1()
    {
        return true;
    }
}
