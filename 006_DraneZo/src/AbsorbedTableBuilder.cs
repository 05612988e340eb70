/*
 * Turns a located table layout into rows of segment collections, one per table row, with each cell
 * placed against the page its row sits on and given that page's hyperlinks. Build is the single
 * entry point. It stores the layout, the table, the source document and the rectangle of the
 * table's own page. It then gathers links for every page in the layout before walking rows and
 * cells. Callers read the results afterwards through GetPageRect, GetHasColumnSpan and GetRows.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;

internal sealed class AbsorbedTableBuilder : IPageElement
{
    private Rectangle pageRect;
    private bool hasColumnSpan;
    private AbsorbedTable table;
    private Document document;
    private readonly LinkAnnotationExtractor linkExtractor;
    private readonly List<SegmentCollection2> rows;
    private Dictionary<int, System.Collections.Generic.IReadOnlyList<HyperlinkInfo>> linksByPage;
    private TableRegionFinder.TableLayout layout;

    internal AbsorbedTableBuilder()
    {
        this.linkExtractor = new LinkAnnotationExtractor();
        this.rows = [];
    }

    public Rectangle GetPageRect()
    {
        return this.pageRect;
    }

    private void SetPageRect(Rectangle rect)
    {
        this.pageRect = rect;
    }

    public bool GetHasColumnSpan()
    {
        return this.hasColumnSpan;
    }

    private void SetHasColumnSpan(bool value)
    {
        this.hasColumnSpan = value;
    }

    public System.Collections.Generic.IReadOnlyList<SegmentCollection2> GetRows()
    {
        return this.rows;
    }

    internal void Build(TableRegionFinder.TableLayout tableLayout, Document sourceDocument)
    {
        // An instance can be built only once, because a second Build call finds layout already set
        // and throws.
        if (this.layout != null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581168932));
        }

        this.layout = tableLayout;
        this.table = tableLayout.GetTable();
        this.SetPageRect(tableLayout.GetRectangles()[this.table.PageNum]);
        this.document = sourceDocument;
        // Links are gathered before the row loop because every cell looks up its row's page in
        // this dictionary.
        this.linksByPage = this.CollectLinks();
        var rowList = this.table.RowList;
        for (var rowIndex = 0; rowIndex < rowList.Count; rowIndex++)
        {
            var row = rowList[rowIndex];
            var segments = this.AddRow();
            foreach (var cell in row.CellList)
            {
                // One cell spanning more than one column is enough to flag the whole table, and
                // nothing resets the flag.
                if (cell.ColSpan > 1)
                {
                    this.SetHasColumnSpan(true);
                }

                if (this.layout.TryFindPage(rowIndex, out var pageNumber))
                {
                    // Links come from the row's page, and cells are placed against that same
                    // page.
                    segments.AddSegment(this.linksByPage[pageNumber]).gonb(cell, this.document.Pages[pageNumber]);
                    continue;
                }

                // A row with no page in the layout stops the build with an exception, and the rows
                // added before it remain in the list.
                throw new PdfException(StringDecoder2.GetString(1581169113));
            }
        }
    }

    private Dictionary<int, IReadOnlyList<HyperlinkInfo>> CollectLinks()
    {
        var links = new Dictionary<int, IReadOnlyList<HyperlinkInfo>>();
        foreach (var pageNumber in this.layout.GetRectangles().Keys)
        {
            // Each page's links are extracted only within that page's rectangle from the layout,
            // keyed by page number.
            links[pageNumber] = this.linkExtractor.ExtractLinks(this.document.Pages[pageNumber], this.layout.GetRectangles()[pageNumber]);
        }

        return links;
    }

    private SegmentCollection2 AddRow()
    {
        var newR = new SegmentCollection2();
        this.rows.Add(newR);
        return newR;
    }
}
