/*
 * Checks a document for two element placement problems and reports each offending element as a
 * ColumnItem. The three tag names it checks are the same string-table entries it sets as its tags,
 * and the base constructor receives the message used for the first problem.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ElementRule : CatalogBase, IElementProvider
{
    public ElementRule() : base(StringTable2.GetString2(2122065567), StringTable2.GetString2(2122065545))
    {
        this.SetDescription(StringTable2.GetString2(2122065656));
        this.SetTags(new string[]
        {
            StringTable2.GetString2(2122277822),
            StringTable2.GetString2(2122064709),
            StringTable2.GetString2(2122171726)
        });
    }

    /// <summary>
    /// First reports each element of the second tag that has children of the third tag and either
    /// has no parent or has a parent whose lowercased tag differs from the first tag. Then, when
    /// the document has more than one element of the first tag, it reports each of those that has
    /// neither of two attributes.
    /// </summary>
    internal override System.Collections.Generic.IList<ColumnItem> FindIssues(DocumentContext2 a)
    {
        System.Collections.Generic.List<ColumnItem> result = new System.Collections.Generic.List<ColumnItem>();
        System.Collections.Generic.IEnumerator<ElementNode4> enumerator = a.GetElementsByTagName(StringTable2.GetString2(2122064709))
            .Where((AttributeContext n) => n.GetChildren(StringTable2.GetString2(2122171726)).Any<AttributeContext>())
            .Select((AttributeContext n) => (ElementNode4)n)
            .GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                ElementNode4 current =enumerator.Current;
                if (current.ParentElement == null)
                {
                    result.Add(new ColumnItem(this, StringTable2.GetString2(2122065545), new ElementEntry(current)));
                }
                else if (current.ParentElement.TagName.ToLower() != StringTable2.GetString2(2122277822))
                {
                    result.Add(new ColumnItem(this, StringTable2.GetString2(2122065545), new ElementEntry(current)));
                }
            }
        }
        finally
        {
            if (enumerator != null)
            {
                enumerator.Dispose();
            }
        }
        ElementList2 containers = a.GetElementsByTagName(StringTable2.GetString2(2122277822));
        // A lone element of this tag is never reported; with two, where one has either attribute,
        // only the other one is reported.
        if (containers.Count<AttributeContext>() > 1)
        {
            IEnumerable<ElementNode4> enumerable =containers
                .Where((AttributeContext s) => !s.HasAttribute(StringTable2.GetString2(2122069662)) && !s.HasAttribute(StringTable2.GetString2(2122069677)))
                .Select((AttributeContext s) => s as ElementNode4);
            if (enumerable.Any<ElementNode4>())
            {
                foreach (ElementNode4 current2 in enumerable)
                {
                    result.Add(new ColumnItem(this, StringTable2.GetString2(2122065611), new ElementEntry(current2)));
                }
            }
        }
        return result;
    }
}
