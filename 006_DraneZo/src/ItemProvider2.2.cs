/*
 * A provider registered under table-string names and a GUID. Given a Context4, it collects the
 * values stored under its alias and returns one ElementBinding per value, wrapping each value in
 * an ObjectKindWrapper; an empty lookup returns an empty list.
 */
using System.Collections.Generic;
using System.Linq;

sealed class ItemProvider2 : NamedProvider, IItemSource
{
    public ItemProvider2()
        : base (StringTable5.Lookup (-844761733), StringTable5.Lookup (-844761774))
    {
        SetGuid (StringTable5.Lookup (-844761855));
        SetAliases (new string[] { StringTable5.Lookup (-844761774) });
    }

    internal override IList<ElementBinding> GetItems (Context4 xLocator)
    {
        List<ElementBinding> fieldList = new List<ElementBinding> ();

        IEnumerable<Element6> values = xLocator.GetValues (StringTable5.Lookup (-844761774));
        // The as-cast turns values that are not HtmlElement into null rather than dropping them.
        IEnumerable<HtmlElement> elements = values.Select (_ => _ as HtmlElement);

        if (elements.Any ())
        {
            foreach (var value in elements.Select (_ => new ObjectKindWrapper (_)))
                fieldList.Add (new ElementBinding (this, GetGuid (), value));
        }

        return fieldList;
    }
}
