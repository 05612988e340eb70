/*
 * Groups named items as a container node whose children are exactly the item array passed in.
 */
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.Container)]
internal sealed class NamedItemGroup : NodeBase3
{
    private readonly NamedItem[] items;

    internal NamedItemGroup(string a, NamedItem[] b)
        : base(a)
    {
        items = b;
    }

    public NamedItem FindByName(string a)
    {
        if (items.Length != 0)
        {
            // Names compare case-insensitively via ToLower; an empty array gives null, but a
            // non-empty array with no match makes First throw.
            return items.First((NamedItem item) => item.__n278c21d603e488d95cb7ed42().ToLower().Equals(a.ToLower()));
        }

        return null;
    }

    public NamedItem[] GetItems()
    {
        return items;
    }

    internal override System.Collections.Generic.IList<NodeBase3> GetChildren()
    {
        return items;
    }
}
