/*
 * Stores TextAttribute items for an owner Node, with lookups that scan linearly and return the
 * first match or null. AddItem, AddPair and Append add through InnerList, which skips the
 * CollectionBase On* hooks, while RemoveByName goes through RemoveAt.
 */
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class PropertyCollection : CollectionBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [FieldFlag]
    private Node owner;

    public PropertyCollection(Node workbookPart, int capacity)
    {
        owner = workbookPart;
        base.Capacity = capacity;
    }

    public void AddItem(TextAttribute item)
    {
        InnerList.Add(item);
    }

    public void AddPair(string name, string reference)
    {
        // AddPair gives the new item the owner through its constructor, while AddItem adds the
        // item as given.
        TextAttribute dbi = new TextAttribute(owner);
        dbi.bcpg = name;
        dbi.bcph = reference;
        InnerList.Add(dbi);
    }

    [IndexerName("Item")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public TextAttribute this[int index] => (TextAttribute) InnerList[index];

    internal void RemoveByName(string key, string name)
    {
        for (int i = 0; i < Count; i++)
        {
            TextAttribute dbi = this[i];
            if (dbi.bcpg == name)
            {
                // Removes only the first item whose bcpg equals name, then stops.
                RemoveAt(i);
                break;
            }
        }
    }

    public TextAttribute FindByKey(string name)
    {
        for (int i = 0; i < Count; i++)
        {
            TextAttribute dbi = this[i];
            if (dbi.bcpo() == name)
            {
                return dbi;
            }
        }

        return null;
    }

    public TextAttribute FindByName(string name, string reference)
    {
        for (int i = 0; i < Count; i++)
        {
            TextAttribute dbi = this[i];
            if (dbi.bcpg == name)
            {
                return dbi;
            }
        }

        return null;
    }

    public TextAttribute Append(TextAttribute item)
    {
        InnerList.Add(item);
        // Append assigns the owner to bcpb after adding the item.
        item.bcpb = owner;
        return item;
    }
}
