/*
 * Builds row objects for one located table. Extract may run only once per instance: it records the
 * match, takes the page bounds from the table's page, detects column rectangles for every matched
 * page, and then adds each absorbed cell to a column of a new row. Any cell spanning more than one
 * column sets the column-span flag. GetRows exposes the rows in the table's order.
 */
using DraneZo.Text;
using System;
using System.Collections.Generic;

internal sealed class TableExtractor : MemberNode
{
    private DraneZo.Rectangle pageBounds;

    private bool hasColumnSpans;

    private AbsorbedTable table;

    private DraneZo.Document doc;

    private readonly ColumnDetector columnDetector;

    private readonly List<ITextNode> rows;

    private Dictionary<int, List<CellItem>> columnMap;

    private TableLocator.TableMatch match;

    internal TableExtractor()
    {
        columnDetector = new ColumnDetector();
        rows = new List<ITextNode>();
    }

    public DraneZo.Rectangle GetPageBounds()
    {
        return pageBounds;
    }

    private void SetPageBounds(DraneZo.Rectangle value)
    {
        pageBounds = value;
    }

    public bool GetHasColumnSpans()
    {
        return hasColumnSpans;
    }

    private void SetHasColumnSpans(bool value)
    {
        hasColumnSpans = value;
    }

    public List<ITextNode> GetRows()
    {
        return rows;
    }

    internal void Extract(TableLocator.TableMatch tableMatch, DraneZo.Document pdfDocument)
    {
        // A second call throws, because match is already set.
        if (match != null)
        {
            throw new InvalidOperationException(StringTable5.Lookup(-844172723));
        }

        match = tableMatch;

        table = tableMatch.GetTable();

        // Bounds come from the match's rectangle for the table's page number; a missing page key
        // throws from the dictionary.
        SetPageBounds(tableMatch.GetPageRectangles()[table.PageNum]);

        doc = pdfDocument;

        // Column detection must run after match and doc are set, since BuildColumnMap reads both.
        columnMap = BuildColumnMap();

        IList<AbsorbedRow> rowList = table.RowList;
        for (int rowIndex = 0; rowIndex < rowList.Count; rowIndex++)
        {
            AbsorbedRow currentRow = rowList[rowIndex];
            var row = AddRow();

            foreach (AbsorbedCell cell in currentRow.CellList)
            {
                if (cell.ColSpan > 1)
                {
                    SetHasColumnSpans(true);
                }

                int columnNumber;
                // The column number comes from the match by row index. The list stored under that
                // number in columnMap receives the cell with the table's page; when no number is
                // found, PdfException is thrown.
                if (match.TryGetColumn(rowIndex, out columnNumber))
                {
                    row.AddColumn(columnMap[columnNumber]).AddCell(cell, doc.Pages[table.PageNum]);
                }
                else
                {
                    throw new DraneZo.PdfException(StringTable5.Lookup(-844172686));
                }
            }
        }
    }

    /// <summary>
    /// Detects columns on every page the match covers, keyed by page number.
    /// </summary>
    private Dictionary<int, List<CellItem>> BuildColumnMap()
    {
        var columnsRectanglesMapping = new Dictionary<int, List<CellItem>>();
        foreach (var pageNum in match.GetPageRectangles().Keys)
        {
            columnsRectanglesMapping[pageNum] = columnDetector.Detect(doc.Pages[pageNum], match.GetPageRectangles()[pageNum]);
        }

        return columnsRectanglesMapping;
    }

    private ITextNode AddRow()
    {
        var row = new ITextNode();
        rows.Add(row);
        return row;
    }
}
