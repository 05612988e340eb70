/*
 * Loads one layer of a page, either from an XmlEntry opened relative to a file or from an
 * ElementInfo opened as a page resource, and caches the resulting ReportDefinition2 after the
 * first Resolve. Apply turns each parameter group of that definition into a content stream that is
 * added to the page. GetLayers finds the elements whose keys match the definition's columns and
 * wraps them as child layers that share the same reader and definition.
 */
using System.Collections.Generic;
using DraneZo;

internal sealed class PageLayer
{
    private readonly OfdReader reader;
    private readonly XmlEntry xmlEntry;
    private readonly ElementInfo elementInfo;
    private readonly ElementDefinition definition;

    private ReportDefinition2 report;

    internal PageLayer(
        OfdReader treeNode,
        XmlEntry structElem,
        ElementDefinition properties
    )
    {
        reader = treeNode;
        xmlEntry = structElem;
        definition = properties;
    }

    internal PageLayer(
        OfdReader treeNode,
        ElementInfo node,
        ElementDefinition properties
    )
    {
        reader = treeNode;
        elementInfo = node;
        definition = properties;
    }

    internal ReportDefinition2 Resolve()
    {
        // A null result is not cached, so a source that opens to null is opened again on every
        // call.
        if (report != null)
        {
            return report;
        }

        if (xmlEntry != null)
        {
            report = reader.OpenFileRelative(definition, xmlEntry);
        }

        if (elementInfo != null)
        {
            report = reader.OpenPageResource(definition, elementInfo);
        }

        return report;
    }

    internal void Apply(Margins6 builder, Page page)
    {
        // Each group gets its own ContentStreamWriter and adds one entry to page.Contents, in
        // group order.
        foreach (XmlUnsignedConfig b in Resolve().GetParameters())
        {
            var put_child = reader.GetPageEntry(definition, b.GetSequence());

            var ch = new ContentStreamWriter(
                reader,
                definition,
                page.Resources,
                builder,
                put_child
            );

            foreach (object o in b.GetItems())
            {
                ch.WriteContent(page, o);
            }

            page.Contents.Add(ch.GetOperators());
        }
    }

    internal List<PageLayer> GetLayers()
    {
        // Filtering only structure children
        var structure_children = new List<ElementInfo>();

        var tagged_dict = reader.GetDocument(definition);

        foreach (ReportColumn kid in Resolve().GetColumns())
        {
            // The element list is scanned once per column, so an element that matches two column
            // ids is added twice.
            foreach (ElementInfo kid1 in tagged_dict.GetIdentity().GetElements())
            {
                if (kid1.GetKey() == kid.GetColumnId())
                {
                    structure_children.Add(kid1);
                }
            }
        }

        // Orders by descending priority; the sort is not stable, so the order of equal
        // priorities is not defined.
        structure_children.Sort(
            (x, y) => x.GetPriority() > y.GetPriority() ? -1 : (x.GetPriority() < y.GetPriority() ? 1 : 0)
        );

        var list = new List<PageLayer>();

        foreach (var kid in structure_children)
        {
            list.Add(new PageLayer(reader, kid, definition));
        }

        return list;
    }
}
