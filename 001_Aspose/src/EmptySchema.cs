/*
 * Supplies a string list, empty unless a subclass fills it; GetItems returns that same list
 * instance on every call.
 */
using System.Collections;
using System.Collections.Generic;
internal class EmptySchema : IListProvider
{
    protected List<string> items = new List<string>();

    public EmptySchema()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual IList GetItems()
    {
        return items;
    }
}
