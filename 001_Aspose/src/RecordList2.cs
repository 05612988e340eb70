/*
 * Keeps CellText items in a slot list where each item's Extra holds its slot index, and slots may
 * be null. Items are added by appending (Find, Convert) or by placing at Extra (Store). Lookup by
 * text scans from the end. BuildIndex turns the slots into a ReferenceTable with a text map and
 * the indexes of null slots, and Clone copies every item while keeping nulls in place.
 */
using System.Collections;

internal sealed class RecordList2 : IItemCollection
{
    private ArrayList items = new ArrayList();
    public RecordList2()
    {
    }

    public CellText GetItem(int index)
    {
        return (CellText)items[index];
    }

    public string GetLabel(int index)
    {
        return ((CellText)items[index]).Text;
    }

    /// <summary>
    /// Appends rather than searching: it bumps the item's Position by one and sets Extra to the new
    /// slot index.
    /// </summary>
    public CellText Find(CellText item)
    {
        item.Position = item.Position + 1;
        item.Extra = items.Count;
        items.Add(item);
        return item;
    }

    /// <summary>
    /// Places the item at the slot named by Extra. Example: with 2 items and Extra 5, nulls are
    /// added at 2, 3 and 4, then the item at 5. A smaller Extra overwrites that slot.
    /// </summary>
    public void Store(CellText item)
    {
        if (item.Extra == items.Count)
        {
            items.Add(item);
            return;
        }
        if (item.Extra > items.Count)
        {
            for (int gap = item.Extra - items.Count; gap > 0; gap--)
            {
                items.Add(null);
            }
            items.Add(item);
            return;
        }
        items[item.Extra] = item;
    }

    public CellText FindByName(string text)
    {
        // Searches from the end, so the latest item with that text wins. Null slots are skipped.
        for (int index = items.Count - 1; index > -1; index--)
        {
            if (items[index] != null && ((CellText)items[index]).Text == text)
            {
                return (CellText)items[index];
            }
        }
        return null;
    }

    public CellText Describe(CellText item)
    {
        return FindByName(item.Text);
    }

    public CellText Convert(string text)
    {
        CellText item = new CellText(text, 1);
        item.Extra = items.Count;
        items.Add(item);
        return item;
    }

    /// <summary>
    /// Items with Extra -1 or below are left alone. Otherwise the slot is removed and later items
    /// move down one position.
    /// </summary>
    public void Remove(CellText item)
    {
        if (item.Extra > -1)
        {
            items.RemoveAt(item.Extra);
        }
    }

    public void Assign(int index)
    {
        items.RemoveAt(index);
    }

    public int Count
    {
        get
        {
            return items.Count;
        }
    }

    public uint Flags
    {
        get
        {
            return (uint)items.Count;
        }
    }

    public int Index
    {
        get
        {
            return items.Count;
        }
    }

    public bool IsEmpty
    {
        get
        {
            return false;
        }
    }

    public ReferenceTable BuildIndex()
    {
        int index;
        CellText item;
        int count = items.Count;
        if (count < 1)
        {
            return new ReferenceTable();
        }
        // The slot array has 32 spare entries beyond the current count.
        CellText[] slots = new CellText[count + 32];
        Hashtable byText = new Hashtable(slots.Length);
        int used;
        IndexList missing = new IndexList(16);
        used = 0;
        for (index = 0; index < count; index++)
        {
            item = (CellText)items[index];
            if (item == null)
            {
                missing.Add(index);
            }
            else
            {
                // Only plain items enter the text map, and the first index wins for duplicate
                // text, whereas FindByName returns the last.
                if (item.IsPlain() && (CellText)byText[item.Text] == null)
                {
                    byText.Add(item.Text, item);
                }
                slots[index] = item;
                used++;
            }
        }
        return new ReferenceTable(slots, byText, used, missing);
    }

    public IItemCollection Clone()
    {
        RecordList2 copy = new RecordList2();
        int count = items.Count;
        // Nulls are copied as nulls so each cloned item keeps its slot index and its Extra still
        // points at it.
        copy.items.Capacity = count;
        for (int index = 0; index < count; index++)
        {
            CellText item = (CellText)items[index];
            if (item == null)
            {
                copy.items.Add(null);
            }
            else
            {
                copy.items.Add(item.Clone());
            }
        }
        return copy;
    }
}
