/*
 * Finds matching elements in a context and binds each one that yields attribute entries. GetItems
 * joins the aliases into one query, walks the returned nodes as HtmlElement, and keeps an
 * ElementBinding only for elements whose GetEntries list is not empty.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ItemCollector : NamedProvider, IEntryProvider, IItemProvider
{
    /// <summary>
    /// Initializes a new subclass instance.
    /// </summary>
    public ItemCollector() : base(StringTable5.Lookup(-844759388), StringTable5.Lookup(-844759382))
    {
        gqsr(StringTable5.Lookup(-844759367));
        SetAliases(FontIdentity2.fgom);
    }
    /// <summary>
    /// Executing subclass instance.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <returns></returns>
    internal override IList<ElementBinding> GetItems(Context4 context)
    {
        List<ElementBinding> bindings = new List<ElementBinding>();
        NodeListBase nodes = context.__n09ebcd1c293224793a4ebbe0(string.Join(StringTable5.Lookup(-844758424), GetAliases()));
        using (var iter = nodes.Select(x => x as HtmlElement).GetEnumerator())
        {
            while (iter.MoveNext())
            {
                var item = iter.Current;
                if (GetEntries(item, GetEnabled()).Any())
                {
                    bindings.Add(new ElementBinding(this, gqss(), new ObjectKindWrapper(item)));
                }
            }
        }
        return bindings;
    }
    public IList<IAttributeReader> GetEntries(HtmlElement element, bool flag)
    {
        List<IAttributeReader> list = new List<IAttributeReader>();
        // Entries are gathered only when element.fgra returns null or empty for the looked-up key;
        // otherwise the result is an empty list.
        if (string.IsNullOrEmpty(element.fgra(StringTable5.Lookup(-844728507))))
        {
            vhi provider = new vhi();
            IList<IAttributeReader> entries = provider.GetEntries(element, flag);
            // The provider's list is taken whole if at least one entry is not empty, and dropped
            // whole if every entry is empty.
            if (entries.Any(x => !x.IsEmpty()))
            {
                list.AddRange(entries);
            }
        }
        return list;
    }
}
