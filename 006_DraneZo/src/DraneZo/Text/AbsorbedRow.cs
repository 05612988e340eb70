/*
 * Groups cells into one table row. The row's bounds are either set directly or rebuilt from its
 * first and last cell, and rows are ordered by left edge, then by bottom edge from high to low.
 */
using System;
using System.Collections.Generic;


namespace DraneZo.Text
{
    public class AbsorbedRow : ITableElement, IComparable<AbsorbedRow>
    {
        private Rectangle _rectangle;
        private readonly List<AbsorbedCell> _cellList = new List<AbsorbedCell>();

        /// <param name="cellList">List of cells</param>
        internal AbsorbedRow(List<AbsorbedCell> cellList)
        {
            // The caller's list becomes the row's storage, so later changes to that list show up
            // in the row.
            _cellList = cellList;
        }

        /// <param name="cell">initial cell</param>
        internal AbsorbedRow(AbsorbedCell cell)
        {
            AddCell(cell);

        }

        public IList<AbsorbedCell> CellList => _cellList.AsReadOnly();

        public Rectangle Rectangle => _rectangle;

        internal void SetRowRectangle(Rectangle rect)
        {
            this._rectangle = rect;
        }

        internal void AddCell(AbsorbedCell cell)
        {
            _cellList.Add(cell);
        }


        internal void UpdateRowRectangle()
        {
            if (_cellList.Count == 0) { return; }
            // The lower-left corner comes from the first cell and the upper-right corner from the
            // last, so cells must already be in left-to-right order for the box to span the row.
            // With no cells, the old rectangle is kept.
            double llx = _cellList[0].Rectangle.LLX, lly = _cellList[0].Rectangle.LLY;
            double urx = _cellList[_cellList.Count - 1].Rectangle.URX, ury = _cellList[_cellList.Count - 1].Rectangle.URY;
            _rectangle = new Rectangle(llx, lly, urx, ury, true);
        }

        public int CompareTo(AbsorbedRow other)
        {
            int result = Rectangle.LLX.CompareTo(other.Rectangle.LLX);
            if (result != 0)
            {
                return result;
            }
            // other comes first here, so of two rows with the same left edge, the one with the
            // higher bottom edge sorts first.
            return other.Rectangle.LLY.CompareTo(Rectangle.LLY);
        }
    }
}
