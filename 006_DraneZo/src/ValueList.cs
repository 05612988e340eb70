/*
 * Appends bqm items to a private list; AsReadOnly returns that same list typed read-only, so later
 * AddItem calls show through it, and GetParent returns null.
 */
using System.Collections.Generic;

internal sealed class ValueList : ContentNodeBase
{
    private readonly List<bqm> values = new List<bqm>();

    public ValueList()
    {
    }

    public IReadOnlyList<bqm> AsReadOnly()
    {
        return values;
    }

    public void AddItem(bqm item)
    {
        values.Add(item);
    }

    public override bool __n42250a4dc7bad23db463edec()
    {
        return false;
    }

    public override hie GetParent()
    {
        return null;
    }
}
