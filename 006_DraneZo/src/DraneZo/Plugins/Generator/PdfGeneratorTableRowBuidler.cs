/*
 * Builds one row of a table, and each row keeps its own list of cells. It is built on the table
 * builder, so its rows list and options are the parent table's own.
 */
using System.Collections.Generic;

namespace DraneZo.Plugins.Generator;

public class PdfGeneratorTableRowBuidler : PdfGeneratorTableBuilder
{
    private readonly List<PdfGeneratorTableCellBuilder> _cells;
    internal readonly PdfGeneratorTableBuilder Table;
    internal PdfGeneratorTableRowBuidler(PdfGeneratorTableBuilder tableBuilder) : base(tableBuilder)
    {
        this.Table = tableBuilder;
        _cells = new List<PdfGeneratorTableCellBuilder>();
    }

    /// <summary>
    /// Make copy for inheritance purpose
    /// </summary>
    internal PdfGeneratorTableRowBuidler(PdfGeneratorTableRowBuidler builder) : base(builder.Table)
    {
        Table = builder.Table;
        _cells = builder._cells;
    }

    internal IEnumerable<PdfGeneratorTableCellBuilder> GetCells() => _cells;

    public virtual PdfGeneratorTableCellBuilder AddCell()
    {
        var cell = new PdfGeneratorTableCellBuilder(this);
        _cells.Add(cell);
        return cell;
    }

    /// <summary>
    /// This adds a sibling row to the owning table instead of nesting it. As a result, chains such
    /// as row.AddRow().AddCell() keep building the same table.
    /// </summary>
    public override PdfGeneratorTableRowBuidler AddRow() => this.Table.AddRow();
}
