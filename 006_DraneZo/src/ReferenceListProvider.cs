/*
 * Checks a page's selected elements and returns a list of findings. If nothing is selected, one
 * finding is bound to the whole document, or to a matching element when one exists. Each element
 * with blank content gets its own finding. One more finding is added when any comma-separated
 * value occurs more than once across all elements.
 */
using System.Linq;

internal sealed class ReferenceListProvider : NamedProvider, IItemProvider
{
    public ReferenceListProvider()
        : base(StringTable5.Lookup(-845018420), StringTable5.Lookup(-845018405))
    {
        SetDescription(StringTable5.Lookup(-845018391));
        SetAliases(new string[] { StringTable5.Lookup(-844710035) });
    }

    internal override System.Collections.Generic.IList<ElementBinding> GetItems(Context4 input)
    {
        var list = new System.Collections.Generic.List<ElementBinding>();
        // The cast uses `as`, so a selected node that is not a PageElement becomes null in the
        // sequence.
        var source = input.SelectNodes(StringTable5.Lookup(-845018437)).Select(node => node as PageElement);
        var values = new System.Collections.Generic.List<string>();
        // Findings that are not tied to one element point at the document element by default. If
        // the lookup finds an element, they point at the first match instead.
        var locationRange = new ObjectKindWrapper(input.DocumentElement);
        var element = (HtmlElement)input.FindElements(StringTable5.Lookup(-844871654)).FirstOrDefault();
        if (element != null)
        {
            locationRange = new ObjectKindWrapper(element);
        }

        if (!source.Any())
        {
            list.Add(new ElementBinding(this, GetDescription(), locationRange));
        }

        foreach (PageElement item in source)
        {
            // A blank element is reported on its own, and its content adds nothing to the
            // duplicate check.
            if (StringSpans.IsBlank(item.Content))
            {
                list.Add(new ElementBinding(this, StringTable5.Lookup(-845018287), new ObjectKindWrapper(item)));
                continue;
            }

            // Values are split on commas with no trimming. "a" and " a" therefore count as
            // different values.
            var parts = item.Content.Split(',');
            if (parts.Length != 0)
            {
                values.AddRange(parts);
            }
        }

        // Grouping compares exact strings across every element. "x,y" in one element and "y" in
        // another make "y" a duplicate. Only one finding is added, however many duplicates exist.
        if (values.GroupBy((string x) => x).Where((System.Linq.IGrouping<string, string> g) => g.Count() > 1).Select((System.Linq.IGrouping<string, string> x) => x.Key)
            .Any())
        {
            list.Add(new ElementBinding(this, StringTable5.Lookup(-845018249), locationRange));
        }

        return list;
    }
}
