/*
 * Finds descendant elements of a page body by one tag name, keeps those whose filtering attribute
 * is empty or missing, and turns each into an attribute reader. GetItems passes the context body
 * and the rule's enabled flag to GetEntries, then wraps each reader in an ElementBinding tied to
 * this rule.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ElementRule : NamedProvider, IItemProvider, IEntryProvider
{
    public ElementRule() : base(StringTable5.Lookup(-844762495), StringTable5.Lookup(-844762473))
    {
        SetImplName(StringTable5.Lookup(-844762457));
        // The alias and the tag searched for in GetEntries come from the same table key.
        SetAliases(new[] {StringTable5.Lookup(-844711672)});
    }

    public IList<IAttributeReader> GetEntries(HtmlElement element, bool enabled)
    {
        var alistObj = new List<IAttributeReader>();
        var elementArray = element.GetElementsByTagName(StringTable5.Lookup(-844711672));
        if (elementArray.Length > 0)
        {
            var textElements = elementArray.Where(p => string.IsNullOrEmpty(p.GetAttribute(StringTable5.Lookup(-844661266))));
            foreach (var item in textElements.Select(p => p as HtmlElement))
            {
                // Under a FontLinkEntry parent, an element counts only when that parent's text is
                // blank; under any other parent it is always kept.
                if (item.ParentElement is FontLinkEntry)
                {
                    if (StringSpans.IsBlank(item.ParentElement.TextContent))
                    {
                        alistObj.Add(NodeFactory3.Create(enabled, new ObjectKindWrapper(item), GetProduct()));
                    }
                }
                else
                {
                    alistObj.Add(NodeFactory3.Create(enabled, new ObjectKindWrapper(item), GetProduct()));
                }
            }
        }

        return alistObj;
    }

    internal override IList<ElementBinding> GetItems(Context4 context)
    {
        IList<IAttributeReader> elements = GetEntries(context.Body, GetEnabled());
        return elements.Select(x => new ElementBinding(this, x)).ToList();
    }
}
