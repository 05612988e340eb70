/*
 * Holds an integer list on an IndexedReference; Run drops the list, after which Matches fails.
 */
using System.Collections.Generic;

internal sealed class IntListValue : IndexedReference
{
    private List<int> items;
    internal List<int> GetItems()
    {
        return items;
    }
    internal void SetItems(List<int> value)
    {
        items = value;
    }
    internal override void Run()
    {
        items = null;
    }
    internal override bool Matches(ComponentBase3 other, bool strict = true)
    {
        // Needs the base match and a non-null list, then compares the lists by reference, not by
        // contents.
        return !base.Matches(other, strict) ? false : items == null ? false : other is IntListValue value && items == value.items;
    }
}
