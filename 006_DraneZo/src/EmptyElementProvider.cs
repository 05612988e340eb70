/*
 * Selects elements by a fixed table key and keeps those whose text is empty once one table string
 * is removed and the rest is trimmed. Each kept element is reported as a ColumnItem that carries
 * this provider and base.ewmi(). Elements without child elements are reported directly; elements
 * that have children are reported only when their matching children fail an attribute test.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class EmptyElementProvider : CatalogBase, IElementProvider
{
    public EmptyElementProvider() : base(StringTable2.GetString2(2122045733), StringTable2.GetString2(2122045743))
    {
        this.ewmh(StringTable2.GetString2(2122045696));
        this.cfgp(new string[] { StringTable2.GetString2(2122045803) });
    }

    internal override IList<ColumnItem> GetEmptyElements(DocumentContext2 context)
    {
        List<ColumnItem> list = new List<ColumnItem>();
        ElementList2 elements = context.fufc(StringTable2.GetString2(2122045803));
        if (elements.Any())
        {
            // This query is lazy and both loops below enumerate it, so the text filter and the
            // cast run twice for each element.
            var emptyElements = elements.Where(s => string.IsNullOrEmpty(s.TextContent.Replace(StringTable2.GetString2(2122252492), string.Empty).Trim())).Select(y => y as ElementNode4);
            foreach (var entry in
                emptyElements.Where(y => y.ChildElementCount == 0).Select(y => new ElementEntry(y)))
            {
                list.Add(new ColumnItem(this, base.ewmi(), entry));
            }
            var emptyElementsWithChildren = emptyElements.Where(y => y.ChildElementCount > 0);
            foreach (var item in emptyElementsWithChildren)
            {
                // Starts true, and each child whose lowercased tag matches overwrites it, so only
                // the last matching child decides. An empty attribute followed by a filled one
                // leaves true, and the element is skipped; an element with no matching child is
                // also skipped.
                bool flag = true;
                foreach (AttributeContext child in item.Children)
                {
                    if (child.TagName.ToLower() == StringTable2.GetString2(2122277933))
                    {
                        flag = !string.IsNullOrEmpty(child.gkno(StringTable2.GetString2(2122227783)));
                    }
                }

                if (!flag)
                {
                    list.Add(new ColumnItem(this, base.ewmi(), new ElementEntry(item)));
                }
            }
        }
        return list;
    }
}
