/*
 * Represents a detected table as an ordered list of AbsorbedRow objects, with a page number and
 * bounds derived from the rows. CompareTo sorts tables the same way as cells, top first and then
 * left to right.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Text;

public class AbsorbedTable : ITableElement, System.IComparable<AbsorbedTable>
{
    private readonly List<AbsorbedRow> _tableRowList = new();
    private Rectangle _tableBounds;
    private int _pageNum;

    /// <summary>
    /// Uses the caller's list directly, not a copy.
    /// </summary>
    internal AbsorbedTable(List<AbsorbedRow> table) => _tableRowList = table;

    internal AbsorbedTable(AbsorbedRow row) => AddRow(row);

    public IList<AbsorbedRow> RowList => _tableRowList.AsReadOnly();

    public Rectangle Rectangle => _tableBounds;

    internal void SetRectangle(Rectangle rectangle) => _tableBounds = rectangle;

    public int PageNum => _pageNum;

    internal void SetPageNum(int pageNum) => _pageNum = pageNum;

    internal void AddRow(AbsorbedRow row) => _tableRowList.Add(row);

    /// <summary>
    /// The upper-right corner comes from the first row and the lower-left from the last, so rows
    /// are expected from top to bottom. Each row needs its own bounds set first, for example by
    /// AbsorbedRow.UpdateRectangle. With no rows the bounds are left unchanged.
    /// </summary>
    internal void UpdateRectangle()
    {
        if (_tableRowList.Count == 0)
        {
            return;
        }

        var urx = _tableRowList[0].Rectangle.URX;
        var ury = _tableRowList[0].Rectangle.URY;
        var llx = _tableRowList[_tableRowList.Count - 1].Rectangle.LLX;
        var lly = _tableRowList[_tableRowList.Count - 1].Rectangle.LLY;
        _tableBounds = new Rectangle(llx, lly, urx, ury, true);
    }

    public int CompareTo(AbsorbedTable other)
    {
        var result = System.Math.Floor(other.Rectangle.URY).CompareTo(System.Math.Floor(Rectangle.URY));
        if (result != 0)
        {
            return result;
        }

        return System.Math.Floor(Rectangle.LLX).CompareTo(System.Math.Floor(other.Rectangle.LLX));
    }
}
