/*
 * Fluent builder for one table that keeps its rows in a list. That list is passed by reference to
 * every row and cell builder created from the table, so chained calls on any of them fill the same
 * table. AddTable, SetPage and the implicit conversion hand control back to the options object
 * that owns the table.
 */
using System.Collections.Generic;

namespace DraneZo.Plugins.Generator;

public class PdfGeneratorTableBuilder
{
    private readonly List<PdfGeneratorTableRowBuidler> _rows;
    internal readonly PdfGeneratorTableOptions options;
    private int? _page;
    internal PdfGeneratorTableBuilder(PdfGeneratorTableOptions tableOptions)
    {
        options = tableOptions;
        _rows = new List<PdfGeneratorTableRowBuidler>();
    }

    /// <summary>
    /// Make copy for inheritance purpose
    /// </summary>
    internal PdfGeneratorTableBuilder(PdfGeneratorTableBuilder builder)
    {
        options = builder.options;
        // The list is shared rather than copied, so rows added through a derived row or cell
        // builder show up in this table's GetRows.
        _rows = builder._rows;
    }

    internal IEnumerable<PdfGeneratorTableRowBuidler> GetRows() => _rows;

    internal int? GetPage() => _page;
    internal void StorePage(int? value) => _page = value;

    public virtual PdfGeneratorTableRowBuidler AddRow()
    {
        var row = new PdfGeneratorTableRowBuidler(this);
        _rows.Add(row);
        return row;
    }

    public static implicit operator PdfGeneratorTableOptions(PdfGeneratorTableBuilder builder) => builder.options;

    public PdfGeneratorTableBuilder AddTable() => this.options.AddTable();

    public PdfGeneratorTableBuilder SetPage(int page)
    {
        this.options.SetPage(page);
        return this;
    }
}
