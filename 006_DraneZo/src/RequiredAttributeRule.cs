/*
 * Rule provider that scans elements returned by a tag-name lookup on the context and keeps those
 * with no matches for one query. It reports each kept element whose child list for a second name
 * is null or empty, or whose first entry has empty text. Each reported element is wrapped and
 * returned as a binding to this rule.
 */
using System.Linq;

internal sealed class RequiredAttributeRule : NamedProvider, IItemProvider
{
    /// <summary>
    /// Passes two table strings to the base, sets a third through gqsr, and registers two aliases;
    /// the second alias is also the name looked up on each element.
    /// </summary>
    public RequiredAttributeRule()
        : base(StringTable5.Lookup(-845015599), StringTable5.Lookup(-844705013))
    {
        gqsr(StringTable5.Lookup(-845015577));
        SetAliases(new string[2] { StringTable5.Lookup(-844717856), StringTable5.Lookup(-845015640) });
    }

    internal override System.Collections.Generic.IList<ElementBinding> GetItems(Context4 reflectionService)
    {
        System.Collections.Generic.List<ElementBinding> list = new System.Collections.Generic.List<ElementBinding>();
        CellList elementsByTagName = reflectionService.gwwj(StringTable5.Lookup(-844717856));
        System.Func<Element6, HtmlElement> func = delegate (Element6 node)
        {
            return node as HtmlElement;
        };
        // The outer Any runs the same filter once before the loop; when nothing passes, the empty
        // list is returned.
        if ((from cell in elementsByTagName.Select(func)
             where !cell.__n09ebcd1c293224793a4ebbe0(StringTable5.Lookup(-845015622)).Any()
             select cell).Any())
        {
            foreach (HtmlElement item in from cell in elementsByTagName.Select(func)
                                         where !cell.__n09ebcd1c293224793a4ebbe0(StringTable5.Lookup(-845015622)).Any()
                                         select cell)
            {
                ObjectKindWrapper wrapper = new ObjectKindWrapper(item);
                CellList typeNodes = item.fgro(StringTable5.Lookup(-845015640));
                // Three branches add the same binding: a null list, a zero-length list, or a first
                // entry whose TextContent is null or empty. An element with non-empty first text
                // adds nothing.
                if (typeNodes == null)
                {
                    list.Add(new ElementBinding(this, gqss(), wrapper));
                }
                else if (typeNodes.Length == 0)
                {
                    list.Add(new ElementBinding(this, gqss(), wrapper));
                }
                else if (System.String.IsNullOrEmpty(typeNodes.First().TextContent))
                {
                    list.Add(new ElementBinding(this, gqss(), wrapper));
                }
            }
        }

        return list;
    }
}
