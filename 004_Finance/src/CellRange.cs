/*
 * Represents a rectangular block of cells on a worksheet as inclusive first and last row and
 * column indexes held in a CellRange2. It forwards enumeration, cell lookup, width and height
 * changes and address text to that worksheet. The indexer takes offsets relative to the range's
 * top-left cell.
 */
using System;
using System.Collections;

internal sealed class CellRange
{
    private Worksheet worksheet;

    private CellRange2 area;

    /// <summary>
    /// Bounds are inclusive: firstRow 2 with rowCount 3 gives lastRow 4, and GetRowCount then
    /// returns 4 - 2 + 1 = 3. The last column is truncated to ushort. A zero count throws.
    /// </summary>
    internal CellRange(int firstRow, int firstColumn, int rowCount, int columnCount, Worksheet sheet)
    {
        if (rowCount == 0 || columnCount == 0)
        {
            throw new ProcessingException(ErrorCode.InvalidArgument, StringTable2.fmp(1901499207));
        }
        worksheet = sheet;
        int lastRow = firstRow + rowCount - 1;
        ushort lastColumn = (ushort)(firstColumn + columnCount - 1);
        area.glw = firstRow;
        area.gly = firstColumn;
        area.glx = lastRow;
        area.glz = lastColumn;
    }

    public IEnumerator GetEnumerator()
    {
        return new CellEnumerator2(worksheet, area);
    }

    internal CellRange2 GetBounds()
    {
        return area;
    }

    public int GetRowCount()
    {
        return area.glx - area.glw + 1;
    }

    public int GetColumnCount()
    {
        return area.glz - area.gly + 1;
    }

    /// <summary>
    /// A one-cell range gives a single DateConverter.ewy address. Otherwise the first and last cell
    /// addresses are joined by a separator from the string table.
    /// </summary>
    internal string GetAddress()
    {
        if (GetBounds().glw == GetBounds().glx && GetBounds().gly == GetBounds().glz)
        {
            return DateConverter.ewy(GetBounds().glw, GetBounds().gly);
        }
        return DateConverter.ewy(GetBounds().glw, GetBounds().gly) + StringTable2.fmp(1901543926) + DateConverter.ewy(GetBounds().glx, GetBounds().glz);
    }

    public int GetFirstRow()
    {
        return area.glw;
    }

    public int GetFirstColumn()
    {
        return area.gly;
    }

    public double GetFirstValue()
    {
        return worksheet.GetColumnWidthValue(GetFirstColumn());
    }

    public void SetValue(double value)
    {
        // A range that spans 16384 or more columns calls worksheet.ApplyWidth once instead of
        // setting each column.
        if (GetColumnCount() < 16384)
        {
            for (int i = area.gly; i <= area.glz; i++)
            {
                worksheet.SetColumnWidthChars(i, value);
            }
        }
        else
        {
            worksheet.ApplyWidth(value);
        }
    }

    public double GetFirstRowValue()
    {
        return worksheet.GetRowHeightPoints(GetFirstRow());
    }

    public void SetColumnWidth(double value)
    {
        // Accepts values from 0 through 409 inclusive. Below 1048576 rows each row index in the
        // range gets a call; a larger range sets the worksheet's default row height instead.
        if (value < 0.0 || value > 409.0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (GetRowCount() < 1048576)
        {
            for (int i = area.glw; i <= area.glx; i++)
            {
                worksheet.SetColumnWidthPoints(i, value);
            }
        }
        else
        {
            worksheet.SetDefaultRowHeight(value);
        }
    }

    public Cell this[int row, int column]
    {
        get
        {
            // row and column are zero-based offsets inside the range. The cell is fetched at the
            // absolute position, and false is passed to GetCellIncluding.
            if (row < 0 || row >= GetRowCount() || column < 0 || column >= GetColumnCount())
            {
                throw new ArgumentException();
            }
            return worksheet.GetCellIncluding(GetFirstRow() + row, GetFirstColumn() + column, false);
        }
    }

    public Worksheet2 GetSheet()
    {
        return worksheet.GetEnvironment();
    }

    public override string ToString()
    {
        return string.Format(StringTable2.fmp(1901499159), worksheet.GetEnvironment().Name() + StringTable2.fmp(1901521521) + GetAddress());
    }
}
