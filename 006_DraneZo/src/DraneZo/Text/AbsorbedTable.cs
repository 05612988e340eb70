/*
 * Holds the rows of one table together with its page number and bounding box, which is either set
 * directly or rebuilt from the first and last row. Tables sort the same way as cells: the higher
 * floored top edge comes first, then the smaller floored left edge.
 */
using System;
using System.Collections.Generic;


namespace DraneZo.Text
{
    public class AbsorbedTable : ITableElement, IComparable<AbsorbedTable>
    {
        private Rectangle _rectangle;
        /// <summary>
        /// Stays 0 until SetPageNum is called.
        /// </summary>
        private int _pageNum;
        private readonly List<AbsorbedRow> _rowList = new List<AbsorbedRow>();

        /// <param name="rowList">List of rows</param>
        internal AbsorbedTable(List<AbsorbedRow> rowList)
        {
            // The caller's list is used as the table's storage, not copied.
            _rowList = rowList;
        }

        /// <param name="row">initial row</param>
        internal AbsorbedTable(AbsorbedRow row)
        {
            AddRow(row);
        }

        public IList<AbsorbedRow> RowList => _rowList.AsReadOnly();

        public Rectangle Rectangle => _rectangle;

        internal void SetTableRectangle(Rectangle rectangle)
        {
            _rectangle = rectangle;
        }

        public int PageNum => _pageNum;

        internal void SetPageNum(int pageNum)
        {
            _pageNum = pageNum;
        }

        internal void AddRow(AbsorbedRow row)
        {
            _rowList.Add(row);
        }

        internal void UpdateTableRectangle()
        {
            if (_rowList.Count == 0) { return; }
            // Despite their names, llx and lly hold the first row's upper-right corner, and urx
            // and ury hold the last row's lower-left corner. The constructor call below passes
            // them in lower-left, upper-right order, so the rows are expected to run from top to
            // bottom.
            double llx = _rowList[0].Rectangle.URX, lly = _rowList[0].Rectangle.URY;
            double urx = _rowList[_rowList.Count - 1].Rectangle.LLX, ury = _rowList[_rowList.Count - 1].Rectangle.LLY;
            _rectangle = new Rectangle(urx, ury, llx, lly, true);
        }

        public int CompareTo(AbsorbedTable other)
        {
            int result = Math.Floor(other.Rectangle.URY).CompareTo(Math.Floor(Rectangle.URY));
            if (result != 0)
            {
                return result;
            }

            return Math.Floor(Rectangle.LLX).CompareTo(Math.Floor(other.Rectangle.LLX));
        }
    }
}
