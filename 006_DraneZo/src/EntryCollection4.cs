/*
 * Keeps an ordered list of StreamReaderWrapper entries along with an owner collection. Callers
 * enumerate, read or extend the list directly, and the owner's title serves as the display text.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class EntryCollection4 : IEnumerable<StreamReaderWrapper>, IEnumerable
{
    private readonly List<StreamReaderWrapper> entries;

    private XmlConfigCollection owner;

    internal EntryCollection4(BuildContext context)
    {
        // The BuildContext argument is stored as the owner through the XmlConfigCollection-typed
        // setter.
        SetOwner(context);
        entries = new List<StreamReaderWrapper>();
    }

    public XmlConfigCollection GetOwner()
    {
        return owner;
    }

    private void SetOwner(XmlConfigCollection value)
    {
        owner = value;
    }

    /// <summary>
    /// Returns the live list, so changes made by callers show up in this collection and in its
    /// enumeration.
    /// </summary>
    public List<StreamReaderWrapper> GetEntries()
    {
        return entries;
    }

    internal void AddEntry(StreamReaderWrapper value)
    {
        // Nothing is checked, so duplicates and nulls are kept in insertion order.
        entries.Add(value);
    }

    public IEnumerator<StreamReaderWrapper> GetEnumerator()
    {
        return entries.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public override string ToString()
    {
        if (GetOwner() == null)
        {
            // A fixed table string stands in when no owner is set.
            return StringTable5.Lookup(-844209430);
        }
        return GetOwner().GetTitle();
    }
}
