/*
 * Keeps TextEntity items unique by name: lookup is a linear scan, and adding a taken name returns
 * the existing index instead of appending.
 */
using System;

using Aspose.Diagram;

internal sealed class NamedItemCollection : Collection<TextEntity>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Runtime.CompilerServices.IndexerName("Value")]
    public TextEntity this[string Name]
    {
        get
        {
            // Null or empty names never match; the first entity with an equal name is returned.
            if (string.IsNullOrEmpty(Name)) return null;

            TextEntity result = null;

            // Search the list...
            foreach (TextEntity t in InnerList)
                if (t.GetName() != null && t.GetName() == Name)
                {
                    result = t;
                    break;
                }

            // Return what we've found (if anything)...
            return result;
        }
    }

    /// <summary>
    /// A different object under a taken name is not added; entities whose name is null or empty are
    /// always appended, as the lookup returns null for them.
    /// </summary>
    public int AddOrGetIndex(TextEntity t)
    {
        if (this[t.GetName()] != null)
        {
            return InnerList.IndexOf(this[t.GetName()]);
        }

        InnerList.Add(t);
        return InnerList.Count - 1;
    }

    public void RemoveItem(TextEntity t)
    {
        InnerList.Remove(t);
    }
}
