/*
 * Fills in glyph indices for each entry, then measures the entries in runs that share the same
 * style and content objects, and marks as visible only the entries that measuring returns. Each
 * entry first gets its EndIndex from a char-map lookup on its Length, with StartIndex copied from
 * it and visibility cleared. A parallel LayoutNode12 records the entry's position in the list as
 * its level. groupByStyle splits the nodes into consecutive runs, and each run's context
 * MeasureAll yields nodes whose level points back to the entry to update.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Normalizes glyph entries by measuring them in groups of equal style.
/// </summary>
internal static class EntryNormalizer
{
    /// <summary>
    /// Normalizes the entries.
    /// </summary>
    /// <param name="entries">The entries.</param>
    /// <returns>The same list of entries.</returns>
    public static List<GlyphInfo2> NormalizeEntries(List<GlyphInfo2> entries)
    {
        // An empty list is returned at once; otherwise groupByStyle would still add one group with
        // a null style.
        if (entries.Count == 0)
        {
            return entries;
        }
        else
        {
            List<LayoutNode12> nodes = new List<LayoutNode12>();
            LayoutNode12 node;

            foreach (GlyphInfo2 entry in entries)
            {
                entry.EndIndex = entry.Metrics().GetFontFamily().GetCharMap().Lookup(entry.Length).GetIndex();
                entry.StartIndex = entry.EndIndex;
                entry.IsVisible = false;
                node = new LayoutNode12();
                node.SetLength(entry.Length);
                node.SetStyle(entry.Metrics());
                node.SetOffset(entry.StartIndex);
                node.SetChildren(null);
                node.SetOrder(entry.EndIndex);
                node.SetWidth(entry.GetWidth());
                // The level equals the node's index in nodes, which is also the entry's index in
                // entries, so measured nodes can find their entry again below.
                node.SetLevel(nodes.Count);
                node.SetContent(entry.Source);
                nodes.Add(node);
            }
            List<ResourceContext> groups = groupByStyle(nodes);
            foreach (ResourceContext group in groups)
            {
                foreach (ILayoutNode item in group.GetContext().MeasureAll(group.GetItems()))
                {
                    // Entries returned by measuring become visible and take the measured offset as
                    // StartIndex; entries that are not returned stay hidden, with StartIndex still
                    // equal to EndIndex.
                    GlyphInfo2 entry = entries[item.GetLevel()];
                    entry.IsVisible = true;
                    entry.StartIndex = item.GetOffset();
                }
            }
            return entries;
        }
    }

    private static List<ResourceContext> groupByStyle(List<LayoutNode12> nodes) {
        ITextMetrics currentStyle = null;
        TextBoundsNode currentContent = null;
        List<ILayoutNode> group = new List<ILayoutNode>();
        List<ResourceContext> groups = new List<ResourceContext>();
        foreach (var node in nodes)
        {
            ITextMetrics style = node.GetStyle();
            TextBoundsNode content = node.GetContent();
            // A group ends whenever the style or the content differs by reference from the
            // previous node, so equal but distinct objects still split groups; styles A, A, B, A
            // give three groups.
            if (!object.ReferenceEquals(style, currentStyle) || !object.ReferenceEquals(content, currentContent))
            {
                // The first node does not close a group, because currentStyle starts as null and
                // no group is open yet.
                if (currentStyle != null)
                {
                    groups.Add(new ResourceContext(group, currentStyle));
                    group = new List<ILayoutNode>();
                }
            }
            group.Add(node);
            currentStyle = style;
            currentContent = content;
        }
        // The last open group is added after the loop.
        groups.Add(new ResourceContext(group, currentStyle));

        return groups;
    }
}
