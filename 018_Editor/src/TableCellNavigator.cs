/*
 * Steps between neighbouring cells of a GridCell's owning CellGrid using 1-based row and column
 * numbers, and returns null at an edge. Left and Next move by column. Previous moves up one row,
 * and Parent moves down one row. The constructor requires table.Grid() to equal the cell's owner.
 */
#nullable disable
using System;

internal sealed class TableCellNavigator : INavigable
{
    private readonly CellRange table;
    private readonly GridCell cell;

    internal TableCellNavigator(CellRange table, GridCell cell)
    {
      if (table.Grid() != cell.GetOwner())
        throw new ArgumentException(StringResolver.bsm(-1069213131));
      this.table = table;
      this.cell = cell;
    }

    public GridCell Cell() => this.cell;

    public CellGrid Grid() => this.cell.GetOwner();

    public INavigable Left()
    {
      // Column 1 is the first column, so Left returns null there. The neighbour comes from CellAt.
      return this.cell.GetColumn() == 1 ? (INavigable) null : this.Grid().CellAt(this.cell.GetRow(), this.cell.GetColumn() - 1);
    }

    public INavigable Next()
    {
      return this.cell.GetColumn() == this.Grid().ColumnCount() ? (INavigable) null : this.Grid().CellAt(this.cell.GetRow(), this.cell.GetColumn() + 1);
    }

    public INavigable Previous()
    {
      return this.cell.GetRow() == 1 ? (INavigable) null : this.Grid().CellAt(this.cell.GetRow() - 1, this.cell.GetColumn());
    }

    public INavigable Parent()
    {
      // Parent steps to row + 1 and returns null on the grid's last row.
      return this.cell.GetRow() == this.Grid().RowCount() ? (INavigable) null : this.Grid().CellAt(this.cell.GetRow() + 1, this.cell.GetColumn());
    }

    public CellRange Table() => this.table;
}
