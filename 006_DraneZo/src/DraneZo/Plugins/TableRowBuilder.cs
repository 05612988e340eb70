using System.Collections.Generic;

namespace DraneZo.Plugins
{
  /// <summary>
  /// Represents user-defined builder for the single <see cref="DraneZo.Row"/>.
  /// </summary>
  public class TableRowBuilder :
  TableBuilder
  {
    private readonly List<
    TableCellBuilder> cells;

    internal readonly TableBuilder table;

    /// <summary>
    /// The base shares the table's row list. table keeps the owner so AddRow adds a sibling row,
    /// not a nested one.
    /// </summary>
    internal TableRowBuilder(TableBuilder builder) : base(builder)
    {
      table = builder;
      cells = new List<TableCellBuilder>();
    }

    internal TableRowBuilder(TableRowBuilder
    refRowBuilder) :
      base(refRowBuilder.table)
    {
      // The cell list is shared with the referenced row, so cells added through either builder go
      // to one row.
      table = refRowBuilder.table;
      cells = refRowBuilder.cells;
    }

    internal IEnumerable<TableCellBuilder>
    GetCells()
    {
      return cells;
    }

    /// <summary>
    /// Adds a new cell to a row.
    /// </summary>
    /// <returns>A <see cref="TableCellBuilder"/> instance associated with a new cell.</returns>
    public virtual TableCellBuilder AddCell()
    {
      // The cell keeps this row, so AddCell called on the cell also adds to this row.
      TableCellBuilder addedCell =
      new TableCellBuilder(this);

      cells.Add(addedCell);

      return addedCell;
    }

    /// <summary>
    /// Adds a new row to the table.
    /// </summary>
    /// <returns>A <see cref="TableRowBuilder"/> instance associated with the new row.</returns>
    public override TableRowBuilder AddRow()
    {
      // Goes to the owning table, so the new row is added after this one rather than inside it.
      return table.AddRow();
    }
  }
}
