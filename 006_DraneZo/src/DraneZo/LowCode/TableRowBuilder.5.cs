using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Context for <see cref="TableOptions"/> allowing to create chains of table rows
/// </summary>
public class TableRowBuilder : TableBuilder
{
    private readonly List<TableCellBuilder> _cells;
    internal readonly TableBuilder tableBuilder;

    /// <summary>
    /// Shares the table's row list; the new row starts with its own empty cell list.
    /// </summary>
    internal TableRowBuilder(TableBuilder parent) : base(parent)
    {
        this.tableBuilder = parent;
        _cells = new List<TableCellBuilder>();
    }

    internal TableRowBuilder(TableRowBuilder parent) : base(parent.tableBuilder)
    {
        this.tableBuilder = parent.tableBuilder;
        _cells = parent._cells;
    }

    internal IEnumerable<TableCellBuilder> GetCells()
    {
        return _cells;
    }

    /// <summary>
    /// Adds a new cell to the row
    /// </summary>
    /// <returns><see cref="TableCellBuilder"/> context</returns>
    public virtual TableCellBuilder AddCell()
    {
        TableCellBuilder cell = new TableCellBuilder(this);
        _cells.Add(cell);
        return cell;
    }

    /// <summary>
    /// Adds a new row to the table
    /// </summary>
    /// <returns><see cref="TableRowBuilder"/> context</returns>
    public override TableRowBuilder AddRow()
    {
        // Delegates to the table, so the new row is a sibling rather than nested under this one.
        return tableBuilder.AddRow();
    }
}
