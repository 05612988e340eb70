/*
 * Value-type block of cells given by first and last row and column. It can be built from a
 * CellArea, from a single corner or from four numbers, sorts by its first corner, and prints the
 * four numbers formatted by NumberFormatter.aped.
 */
using Aspose.Cells;
using System;

internal struct CellRange2 : IComparable
{
    internal int FirstRow;
    internal int FirstColumn;

    internal int LastRow;
    internal int LastColumn;

    public CellRange2(CellArea aRange)
        : this(aRange.StartRow, aRange.StartColumn, aRange.EndRow, aRange.EndColumn)
    {
    }

    public CellRange2(int row, int col)
    {
        this.FirstRow = row;
        this.FirstColumn = col;
        // Only the first corner is set here; LastRow and LastColumn are 0.
        this.LastRow = this.LastColumn = 0;
    }

    public CellRange2(int aRow1, int aCol1, int aRow2, int aCol2)
    {
        this.FirstRow = aRow1;
        this.FirstColumn = aCol1;
        this.LastRow = aRow2;
        this.LastColumn = aCol2;
    }

    /// <summary>
    /// Orders by FirstRow, then FirstColumn, and ignores the last corner, so two ranges sharing a
    /// top-left cell compare as 0. Any other boxed type throws InvalidCastException, and null
    /// throws NullReferenceException.
    /// </summary>
    public int CompareTo(object obj)
    {
        CellRange2 other = (CellRange2)obj;

        if (this.FirstRow > other.FirstRow) return 1;
        if (this.FirstRow < other.FirstRow) return -1;
        if (this.FirstColumn > other.FirstColumn) return 1;
        if (this.FirstColumn < other.FirstColumn) return -1;
        return 0;
    }

    public override string ToString()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        sb.Append(NumberFormatter.aped(this.FirstRow));
        sb.Append(',');
        sb.Append(NumberFormatter.aped(this.FirstColumn));
        sb.Append(' ');
        sb.Append(NumberFormatter.aped(this.LastRow));
        sb.Append(',');
        sb.Append(NumberFormatter.aped(this.LastColumn));

        return sb.ToString();
    }
}
