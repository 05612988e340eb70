/*
 * Represents one table row as a list of AbsorbedCell objects, with bounds that are either set
 * directly or derived from the cells.
 */
using System.Collections.Generic;

namespace DraneZo.Text;

public class AbsorbedRow : ITableElement, System.IComparable<AbsorbedRow>
{
    private Rectangle _rowBounds;
    private readonly List<AbsorbedCell> _cellList = new List<AbsorbedCell>();

    /// <summary>
    /// Keeps the given list itself, so later changes the caller makes to it show up in the row.
    /// </summary>
    internal AbsorbedRow(List<AbsorbedCell> row) => _cellList = row;

    internal AbsorbedRow(AbsorbedCell cell) => AddCell(cell);

    public IList<AbsorbedCell> CellList => _cellList.AsReadOnly();

    public Rectangle Rectangle => _rowBounds;

    internal void SetRectangle(Rectangle rectangle) => _rowBounds = rectangle;

    internal void AddCell(AbsorbedCell cell) => _cellList.Add(cell);

    /// <summary>
    /// Takes the lower-left corner from the first cell and the upper-right from the last, so cells
    /// are expected in left-to-right order; an empty row keeps its previous bounds.
    /// </summary>
    internal void UpdateRectangle()
    {
        if (_cellList.Count == 0)
        {
            return;
        }

        var llx = _cellList[0].Rectangle.LLX;
        var lly = _cellList[0].Rectangle.LLY;
        var urx = _cellList[_cellList.Count - 1].Rectangle.URX;
        var ury = _cellList[_cellList.Count - 1].Rectangle.URY;
        _rowBounds = new Rectangle(llx, lly, urx, ury, true);
    }

    public int CompareTo(AbsorbedRow other)
    {
        var result = Rectangle.LLX.CompareTo(other.Rectangle.LLX);
        return result != 0 ? result : other.Rectangle.LLY.CompareTo(Rectangle.LLY);
    }
}
