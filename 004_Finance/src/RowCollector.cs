/*
 * Gathers a row's cells as CellContext entries and then yields their display texts. AddRow wraps
 * each cell in a CellPosition, and CreateEntry copies its fields into a new entry. AddRow may also
 * switch off the previous entry. GetFormattedEntries then maps the entries to strings in the same
 * order.
 */
using System;
using System.Collections;

internal sealed class RowCollector
{
    private Worksheet2 worksheet;
    private SheetRow row;
    private SheetCellFactory factory;
    private ValidationContext context;
    private DocumentWriter writer;
    private ArrayList entries = new ArrayList();

    internal RowCollector(ValidationContext context, SheetCellFactory factory, SheetRow row, DocumentWriter writer)
    {
        this.context = context;
        this.factory = factory;
        worksheet = factory.Worksheet();
        this.row = row;
        this.writer = writer;
    }

    internal SheetCellFactory GetScope()
    {
        return factory;
    }

    internal void AddRow(Cell cell)
    {
        // When the position's exp or exo flag is set, the last entry added so far is marked
        // inactive. An exp position is then dropped, while an exo position still gets its own
        // entry.
        int count = entries.Count;
        CellContext last = null;
        if (count > 0)
        {
            last = (CellContext)entries[count - 1];
        }
        CellPosition position = new CellPosition(cell);
        if (position.exp || position.exo)
        {
            if (last != null)
            {
                last.IsActive = false;
            }
            if (position.exp)
            {
                return;
            }
        }
        CreateEntry(position);
    }

    private CellContext CreateEntry(CellPosition position)
    {
        CellContext entry = new CellContext(this);
        entries.Add(entry);
        entry.Cell = position.ext;
        entry.StartIndex = position.exn;
        entry.Index = position.exu;
        entry.Style = position.exv;
        entry.IsSpanned = position.exw;
        entry.RowSpan = position.exr;
        entry.ColumnSpan = position.exq;
        entry.Annotation = position.exs;
        entry.IsArray = position.exo;
        entry.Children = position.exx;
        entry.Label = position.exy;
        return entry;
    }

    internal ArrayList GetFormattedEntries()
    {
        // An empty list is returned as the stored list itself rather than a new list of strings.
        if (entries == null || entries.Count == 0)
        {
            return entries;
        }
        ArrayList texts = new ArrayList(entries.Count);
        for (int i = 0; i < entries.Count; i++)
        {
            CellContext entry = (CellContext)entries[i];
            texts.Add(GetCellText(entry));
        }
        return texts;
    }

    private string GetCellText(CellContext entry)
    {
        // Yields an empty string when the cell has no value, shows an error, or CellToStrings
        // returns null. Otherwise it yields the second string of the returned array.
        string text = string.Empty;
        Cell cell = entry.Cell;
        if (cell.GetValueObject() != null && cell.GetDisplayKind() != CellType.Error)
        {
            string[] parts = TextEscaper.CellToStrings(cell);
            if (parts != null)
            {
                text = parts[1];
            }
        }
        return text;
    }
}
