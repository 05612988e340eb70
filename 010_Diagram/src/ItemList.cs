/*
 * Typed ArrayList of LabeledValue entries, with linear lookups by code or by text and checks on
 * how many entries carry text. Each search walks from index 0 and returns the first match, so a
 * later entry with the same code or text is never returned.
 */
using System.Collections;
using System.Diagnostics;

internal sealed class ItemList : ArrayList
{
    public ItemList()
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public new LabeledValue this[int index]
    {
        get
        {
            return base[index] as LabeledValue;
        }
        set
        {
            base[index] = value;
        }
    }

    internal LabeledValue FindByCode(int code)
    {
        for (int i = 0; i < Count; i++)
        {
            if (this[i].code == code)
            {
                return this[i];
            }
        }
        return null;
    }

    internal LabeledValue FindByName(string name)
    {
        for (int i = 0; i < Count; i++)
        {
            if (this[i].text == name)
            {
                return this[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Stops at the first entry whose HasText is true. An empty list gives false.
    /// </summary>
    internal bool HasPendingItems()
    {
        for (int i = 0; i < Count; i++)
        {
            if (this[i].HasText())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts the entries for which HasText is true. An empty list gives 0.
    /// </summary>
    internal int CountPending()
    {
        int count = 0;
        for (int i = 0; i < Count; i++)
        {
            if (this[i].HasText())
            {
                count++;
            }
        }
        return count;
    }
}
