/*
 * Matches text paragraphs to document outline entries by page and vertical position, reporting the
 * entry's level and the font size of the first fragment. The constructor walks every outline item
 * recursively once and groups the entries by page number. TryResolveStyle takes the page of the
 * paragraph's first fragment and checks that page's entries in order. It accepts the first entry
 * whose top lies on the page, whose left is not negative, and whose top falls within the
 * paragraph's points, either directly or within a small tolerance.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Text;

internal sealed class OutlineTextLocator : ParagraphStyleBase
{
    /// <summary>
    /// A shared empty list is returned for pages without outline entries, so lookups never yield
    /// null.
    /// </summary>
    private readonly List<OutlineEntry> emptyEntries;
    private readonly Dictionary<int, List<OutlineEntry>> entriesByPage;

    internal OutlineTextLocator(Document document, IComparer<double> comparer) : base(comparer)
    {
        entriesByPage = BuildOutlineMap(document);
        emptyEntries = new List<OutlineEntry>();
    }

    /// <summary>
    /// fontStyle is always reported as Regular; only level and fontSize come from the match.
    /// </summary>
    public override bool TryResolveStyle(MarkupParagraph paragraph,
        out int level, out double fontSize, out FontStyles fontStyle)
    {
        OutlineEntry entry = default;
        level = -1;
        fontSize = 0d;
        fontStyle = FontStyles.Regular;

        if (paragraph.Fragments.Count == 0)
        {
            return false;
        }

        Page page = paragraph.Fragments[0].Page;
        {
            List<OutlineEntry> entries = GetEntriesForPage(GetPageNumber(page));
            // Entries are tried in outline order, depth first, and the first whose top matches
            // wins.
            foreach (OutlineEntry candidate in entries)
            {
                entry = candidate;
                if (IsOutlineAtParagraph(page, entry, paragraph))
                {
                    level = entry.Level();
                    if (paragraph.Fragments.Count > 0)
                    {
                        fontSize = paragraph.Fragments[0].TextState.GetFontSize();
                    }

                    return true;
                }
            }
        }

        return false;
    }

    private bool IsOutlineAtParagraph(Page page, OutlineEntry entry, MarkupParagraph paragraph)
    {
        if (entry.Top() < 0d || entry.Top() > page.PageInfo.Height)
        {
            return false;
        }

        // Double.Equals treats NaN as equal to NaN, unlike ==, so entries without a left
        // coordinate pass this check.
        if (!entry.Left().Equals(double.NaN) && entry.Left() < 0d)
        {
            return false;
        }

        if (GeometryHelper.IsWithinPoints(entry.Top(), paragraph.Points))
        {
            return true;
        }

        if (paragraph.Lines.Count == 0 || paragraph.Lines[0].Count == 0)
        {
            return false;
        }

        // The tolerance is a tenth of the height of the first line's first element; a height of 20
        // also tries top + 2 and top - 2.
        double tolerance = paragraph.Lines[0][0].Rectangle.Height * 0.1d;
        if (GeometryHelper.IsWithinPoints(entry.Top() + tolerance, paragraph.Points))
        {
            return true;
        }

        return GeometryHelper.IsWithinPoints(entry.Top() - tolerance, paragraph.Points);
    }

    private Dictionary<int, List<OutlineEntry>> BuildOutlineMap(Document document)
    {
        Dictionary<int, List<OutlineEntry>> map = new Dictionary<int, List<OutlineEntry>>();

        if (document.Outlines == null || document.Outlines.Count == 0)
        {
            return map;
        }

        foreach (OutlineItemCollection item in document.Outlines)
        {
            CollectOutlineEntries(item, map);
        }

        return map;
    }

    /// <summary>
    /// Only FitBH, FitH and XYZ destinations supply a page and top. Other destinations add no
    /// entry, but their children are still walked.
    /// </summary>
    private void CollectOutlineEntries(OutlineItemCollection item, Dictionary<int, List<OutlineEntry>> map)
    {
        Page page;
        double top = -1d;
        int pageNumber;
        double left = double.NaN;
        page = null;

        if (item.Destination is FitBHExplicitDestination)
        {
            page = ((FitBHExplicitDestination)item.Destination).Page;
            top = ((FitBHExplicitDestination)item.Destination).Top;
        }
        else if (item.Destination is FitHExplicitDestination)
        {
            page = ((FitHExplicitDestination)item.Destination).Page;
            top = ((FitHExplicitDestination)item.Destination).Top;
        }
        else if (item.Destination is XYZExplicitDestination)
        {
            page = ((XYZExplicitDestination)item.Destination).Page;
            top = ((XYZExplicitDestination)item.Destination).Top;
            left = ((XYZExplicitDestination)item.Destination).Left;
        }

        if (page != null)
        {
            pageNumber = GetPageNumber(page);
            if (!map.ContainsKey(pageNumber))
            {
                map[pageNumber] = new List<OutlineEntry>();
            }

            map[pageNumber].Add(new OutlineEntry(item.Title, left, top, item.Level));
        }

        foreach (OutlineItemCollection child in item)
        {
            CollectOutlineEntries(child, map);
        }
    }

    private List<OutlineEntry> GetEntriesForPage(int pageNumber)
    {
        if (entriesByPage.ContainsKey(pageNumber))
        {
            return entriesByPage[pageNumber];
        }

        return emptyEntries;
    }

    private int GetPageNumber(Page page)
    {
        return ((PageTreeNode)page.PageObject).GetPageNumber();
    }

    private sealed class OutlineEntry
    {
        private readonly double top;
        private readonly double left;
        private readonly string title;
        private readonly int level;

        public OutlineEntry(string title, double left, double top, int level)
        {
            this.title = title;
            this.left = left;
            this.top = top;
            this.level = level;
        }

        public double Top()
        {
            return top;
        }

        public double Left()
        {
            return left;
        }

        public string Title()
        {
            return title;
        }

        public int Level()
        {
            return level;
        }
    }
}
