/*
 * Item source that scans a document's elements found under one lookup key. It returns a binding,
 * tagged with this provider's kind, for each element whose attribute contains a given substring.
 */
using System.Collections.Generic;

sealed class ColumnProvider : NamedProvider, IItemSource
{
    public ColumnProvider() : base(StringTable5.Lookup(-844761655), StringTable5.Lookup(-844761633))
    {
        SetKind(StringTable5.Lookup(-844761623));
    }

    internal override IList<ElementBinding> GetItems(Context4 document)
    {
        // Returns an empty list when no element matches.
        List<ElementBinding> series = new List<ElementBinding>();
        foreach (HtmlElement child in document.FindElements(StringTable5.Lookup(-844761500)))
        {
            if (child.GetAttribute(StringTable5.Lookup(-844761484)).Contains(StringTable5.Lookup(-844761594)))
            {
                series.Add(new ElementBinding(this, GetKind(), new ObjectKindWrapper(child)));
            }
        }

        return series;
    }
}
