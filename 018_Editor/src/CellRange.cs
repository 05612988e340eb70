/*
 * Represents a rectangular selection in the CellGrid that owns the given SequenceCollection, held
 * as a start cell and an end cell. Corner cells and counts are computed from the row and column
 * numbers of those two cells. The four navigation methods step one cell from the start cell and
 * return null at the grid's edges, which are row or column 1 and the grid's RowCount or
 * ColumnCount. ExtendRows and ExtendColumns clamp the request to the space left in the grid,
 * create a TableCellNavigator for each new cell, register each with the grid, and then move the
 * end cell.
 */
using System;
using System.Collections.Generic;

internal sealed partial class CellRange : INavigable
{
    /// <summary>
    /// The grid is fetched through this sequence on every call rather than cached, so the range
    /// always reports the sequence's current owner.
    /// </summary>
    private readonly SequenceCollection sequence;

    private GridCell startCell;

    private GridCell endCell;

    internal CellRange(SequenceCollection sequence, GridCell start, GridCell end)
    {
        this.sequence = sequence;
        SetStartCell(start);
        SetEndCell(end);
    }

    /// <summary>
    /// Passes the same cell as start and end, which makes IsMultiCell false and every count 1.
    /// </summary>
    internal CellRange(SequenceCollection sequence, GridCell cell)
        : this(sequence, cell, cell)
    {
    }

    /// <summary>
    /// Compares start and end with GridCell's != operator. When they compare equal, the corner and
    /// count methods short-circuit to the start cell or to 1.
    /// </summary>
    public bool IsMultiCell()
    {
        return GetStartCell() != GetEndCell();
    }

    public GridCell GetStartCell()
    {
        return startCell;
    }

    private void SetStartCell(GridCell cell)
    {
        startCell = cell;
    }

    /// <summary>
    /// For a multi-cell range, this is the cell at the start cell's row and the end cell's column.
    /// </summary>
    public GridCell GetFirstCell()
    {
        if (!IsMultiCell())
        {
            return GetStartCell();
        }

        return GetGrid().GetRange(GetStartCell().GetRow(), GetEndCell().GetColumn());
    }

    public GridCell GetEndCell()
    {
        return endCell;
    }

    private void SetEndCell(GridCell cell)
    {
        endCell = cell;
    }

    /// <summary>
    /// For a multi-cell range, this is the cell at the end cell's row and the start cell's column.
    /// </summary>
    public GridCell GetLastCell()
    {
        if (!IsMultiCell())
        {
            return GetStartCell();
        }

        return GetGrid().GetRange(GetEndCell().GetRow(), GetStartCell().GetColumn());
    }

    public int GetRowCount()
    {
        if (!IsMultiCell())
        {
            return 1;
        }

        return GetEndCell().GetColumn() - GetLastCell().GetColumn() + 1;
    }

    public int GetColumnCount()
    {
        if (!IsMultiCell())
        {
            return 1;
        }

        return GetEndCell().GetRow() - GetStartCell().GetRow() + 1;
    }

    /// <summary>
    /// Example: start at row 2, column 3 and end at row 4, column 5 gives 3 columns times 3 rows,
    /// so 9 cells. The positive result relies on the end lying below and to the right of the start.
    /// </summary>
    public int GetCellCount()
    {
        if (!IsMultiCell())
        {
            return 1;
        }

        int columns = GetEndCell().GetColumn() - GetStartCell().GetColumn() + 1;
        int rows = GetEndCell().GetRow() - GetStartCell().GetRow() + 1;
        return columns * rows;
    }

    public GridCell GetCell()
    {
        return GetStartCell();
    }

    public CellGrid GetGrid()
    {
        return sequence.GetOwner();
    }

    /// <summary>
    /// Steps one column left of the start cell and returns null when the start is already in column
    /// 1.
    /// </summary>
    public INavigable GetLeft()
    {
        if (GetStartCell().GetColumn() == 1)
        {
            return null;
        }

        return GetGrid().CellAt(GetStartCell().GetRow(), GetStartCell().GetColumn() - 1);
    }

    public INavigable Next()
    {
        if (GetStartCell().GetColumn() == GetGrid().ColumnCount())
        {
            return null;
        }

        return GetGrid().CellAt(GetStartCell().GetRow(), GetStartCell().GetColumn() + 1);
    }

    public INavigable Previous()
    {
        if (GetStartCell().GetRow() == 1)
        {
            return null;
        }

        return GetGrid().CellAt(GetStartCell().GetRow() - 1, GetStartCell().GetColumn());
    }

    /// <summary>
    /// Steps one row down from the start cell and returns null when the start is already on the
    /// grid's last row.
    /// </summary>
    public INavigable Parent()
    {
        if (GetStartCell().GetRow() == GetGrid().RowCount())
        {
            return null;
        }

        return GetGrid().CellAt(GetStartCell().GetRow() + 1, GetStartCell().GetColumn());
    }

    /// <summary>
    /// A count below 1 throws. Otherwise the count is cut to the rows left below the last cell:
    /// with 10 rows, the last cell on row 8 and a request of 5, the count becomes 2. If no rows are
    /// left, the method returns 0 and changes nothing.
    /// </summary>
    public int ExtendRows(int count)
    {
        if (count < 1)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069213149));
        }

        int available = GetGrid().RowCount() - GetLastCell().GetRow();
        if (available < count)
        {
            count = available;
        }

        if (count == 0)
        {
            return count;
        }

        // Offsets run from 1 to count downward and from 0 across, relative to the last cell's row
        // and column.
        List<TableCellNavigator> navigators = new List<TableCellNavigator>(GetRowCount() * count);
        for (int row = 1; row <= count; row++)
        {
            for (int column = 0; column < GetRowCount(); column++)
            {
                GridCell cell = GetGrid().GetRange(GetLastCell().GetRow() + row, GetLastCell().GetColumn() + column);
                navigators.Add(new TableCellNavigator(this, cell));
            }
        }

        // Cells are handed to the grid only after all navigators are built, so the grid does not
        // change while the loop above is still reading positions from it.
        foreach (TableCellNavigator navigator in navigators)
        {
            GetGrid().SetCell(navigator);
        }

        // The last navigator added is the one farthest along both offsets, so it becomes the new
        // end cell. The method returns the clamped count.
        SetEndCell(navigators[navigators.Count - 1].GetCell());
        return count;
    }

    public int ExtendColumns(int count)
    {
        if (count < 1)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069213128));
        }

        // Clamps the same way as ExtendRows, but measures from the first cell's column to the
        // grid's ColumnCount.
        int available = GetGrid().ColumnCount() - GetFirstCell().GetColumn();
        if (available < count)
        {
            count = available;
        }

        if (count == 0)
        {
            return count;
        }

        List<TableCellNavigator> navigators = new List<TableCellNavigator>(GetColumnCount() * count);
        for (int column = 1; column <= count; column++)
        {
            for (int row = 0; row < GetColumnCount(); row++)
            {
                GridCell cell = GetGrid().GetRange(GetFirstCell().GetRow() + row, GetFirstCell().GetColumn() + column);
                navigators.Add(new TableCellNavigator(this, cell));
            }
        }

        foreach (TableCellNavigator navigator in navigators)
        {
            GetGrid().SetCell(navigator);
        }

        SetEndCell(navigators[navigators.Count - 1].GetCell());
        return count;
    }

    /// <summary>
    /// The element is built once and then reused. It is bound to the grid's options only if options
    /// exist on that first call, so options that appear later are not bound here.
    /// </summary>
    public ContainerElement GetAttributes()
    {
        if (attributes == null)
        {
            attributes = new ContainerElement();
            if (sequence.GetOwner().GetOptions() != null)
            {
                ((IBindable)attributes).BindTo(sequence.GetOwner().GetOptions());
            }
        }

        return attributes;
    }
}
