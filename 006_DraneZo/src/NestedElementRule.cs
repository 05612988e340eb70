/*
 * Reports elements in two passes over what the context's gwwj returns for looked-up names,
 * wrapping each hit in an ElementBinding with this provider and gqss(); items are cast to
 * HtmlElement, so any other item type throws.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class NestedElementRule : NamedProvider, IItemProvider
{

    public NestedElementRule() : base(StringTable5.Lookup(-845019551), StringTable5.Lookup(-845019529))
    {
        this.gqsr(StringTable5.Lookup(-845019645));
        this.SetAliases(new[] { StringTable5.Lookup(-845019612) });
    }

    internal override IList<ElementBinding> GetItems(Context4 context)
    {
        var list = new List<ElementBinding>();
        // First pass: an element with the first looked-up name is reported only when fgro finds
        // nothing for the second name and its next element sibling is absent or has a different
        // tag than the third.
        foreach (var node in context.gwwj(StringTable5.Lookup(-845019612)).Select(item => (HtmlElement)item))
        {
            if (node.NodeName == StringTable5.Lookup(-845019608))
            {
                if (!node.fgro(StringTable5.Lookup(-845019588)).Any())
                {
                    if (node.NextElementSibling == null || node.NextElementSibling.TagName != StringTable5.Lookup(-845019442))
                    {
                        list.Add(new ElementBinding(this, this.gqss(), new ObjectKindWrapper(node)));
                    }
                }
            }
        }

        // Second pass: an element of the second name is reported unless its parent or its previous
        // element sibling carries the first name.
        foreach (var node in context.gwwj(StringTable5.Lookup(-845019588)).Select(item => (HtmlElement)item))
        {
            bool flag = false;
            if (node.ParentElement != null)
            {
                flag = node.ParentElement.NodeName == StringTable5.Lookup(-845019608);
            }

            if (node.PreviousElementSibling != null && !flag)
            {
                flag = node.PreviousElementSibling.NodeName == StringTable5.Lookup(-845019608);
            }

            if (!flag)
            {
                list.Add(new ElementBinding(this, this.gqss(), new ObjectKindWrapper(node)));
            }
        }

        return list;
    }
}
