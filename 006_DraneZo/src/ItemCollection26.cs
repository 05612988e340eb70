/*
 * Keeps an ordered list of ComponentCollection items together with an owner fixed at construction,
 * and enumerates the list in insertion order. ToString shows the owner's title, or a fixed decoded
 * string when there is no owner.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ItemCollection26 : IEnumerable<ComponentCollection>
{
    private readonly List<ComponentCollection> items;

    internal ItemCollection26(RuleSet a)
    {
        // The RuleSet argument is stored through the EntryCollection2-typed setter; because
        // SetOwner is private, the owner cannot change afterwards.
        SetOwner(a);
        items = new List<ComponentCollection>();
    }

    public EntryCollection2 GetOwner()
    {
        return owner;
    }

    private void SetOwner(EntryCollection2 a)
    {
        owner = a;
    }

    /// <summary>
    /// Hands out the live list, so additions or removals by callers show up in enumeration.
    /// </summary>
    public List<ComponentCollection> GetItems()
    {
        return items;
    }

    internal void Add(ComponentCollection a)
    {
        items.Add(a);
    }

    public IEnumerator<ComponentCollection> GetEnumerator()
    {
        return (IEnumerator<ComponentCollection>)items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public override string ToString()
    {
        return (GetOwner() == null) ? StringDecoder2.GetString(1581238628) : GetOwner().GetTitle();
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private EntryCollection2 owner;
}
