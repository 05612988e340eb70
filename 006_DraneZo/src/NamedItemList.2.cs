/*
 * Named container over a fixed NamedGroup array that serves as both its item list and its
 * children, with name lookup ignoring case.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.Low)]
internal sealed class NamedItemList : NamedObject
{
    private readonly NamedGroup[] items;

    internal NamedItemList(string a, NamedGroup[] b) : base(a)
    {
        items = b;
    }

    public NamedGroup FindByName(string a)
    {
        // An empty array yields null. Otherwise First returns the first match and throws
        // InvalidOperationException when no group matches.
        return items.Length != 0 ? items.First(MatchesName) : null;

        bool MatchesName(NamedGroup group)
        {
            // Both names are lowercased with the current culture before the ordinal comparison.
            return group.GetName().ToLower().Equals(a.ToLower());
        }
    }

    public NamedGroup[] GetItems()
    {
        return items;
    }

    internal override IList<NamedObject> GetChildren()
    {
        return items;
    }
}
