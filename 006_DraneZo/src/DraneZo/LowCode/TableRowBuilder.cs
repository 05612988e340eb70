using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Represents the table row builder. Use to add cells to table rows.
/// </summary>
public class TableRowBuilder : TableBuilder
{
    private readonly List<TableCellBuilder> _cells;
    internal readonly TableBuilder parentBuilder;

    /// <summary>
    /// Shares the table's row list through the base constructor and remembers the table for AddRow.
    /// </summary>
    internal TableRowBuilder(TableBuilder rowBuilder) : base(rowBuilder)
    {
        parentBuilder = rowBuilder;
        _cells = new List<TableCellBuilder>();
    }

    //конструктор для добавления в ячейку
    internal TableRowBuilder(TableRowBuilder rowBuilder) : base(rowBuilder.parentBuilder)
    {
        parentBuilder = rowBuilder.parentBuilder;
        _cells = rowBuilder._cells;
    }

    internal IEnumerable<TableCellBuilder> GetCells() => _cells;


    /// <summary>
    /// Adds a new cell into row.
    /// </summary>
    /// <returns>.</returns>
    public virtual TableCellBuilder AddCell()
    {
        // The cell's constructor keeps this row, so AddCell on the cell adds siblings here.
        TableCellBuilder tableCellBuilder = new TableCellBuilder(this);
        _cells.Add(tableCellBuilder);
        return tableCellBuilder;
    }

    /// <summary>
    /// Adds a new row into table.
    /// </summary>
    /// <returns>.</returns>
    public override TableRowBuilder AddRow() => parentBuilder.AddRow();
}
