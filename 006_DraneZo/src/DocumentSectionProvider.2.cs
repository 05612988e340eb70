/*
 * Provider whose GetItems yields at most one binding, wrapping the document element, and only when
 * the context has no doctype.
 */
using System.Collections.Generic;

sealed class DocumentSectionProvider : NamedProvider, IItemProvider
{
    public DocumentSectionProvider() : base(StringTable5.Lookup(-845020178), StringTable5.Lookup(-845020176))
    {
        gqsr(StringTable5.Lookup(-845020286));
    }

    internal override IList<ElementBinding> GetItems(Context4 context)
    {
        List<ElementBinding> list = new List<ElementBinding>();
        if (context.Doctype == null)
        {
            // When a doctype is present the list comes back empty, never null.
            list.Add(new ElementBinding(this, gqss(), new ObjectKindWrapper(context.DocumentElement)));
        }

        return list;
    }
}
