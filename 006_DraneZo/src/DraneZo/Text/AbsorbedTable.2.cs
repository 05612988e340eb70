/*
 * Groups rows into one table found on a page, along with its page number and a bounding rectangle
 * that is either set directly or derived from its rows. UpdateRectangle takes the upper-right
 * corner from the first row and the lower-left corner from the last, so it relies on rows being
 * held top to bottom. CompareTo uses the same top-first, left-to-right ordering on floored
 * coordinates as AbsorbedCell.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Class reflects table float object.
    /// </summary>
    public class AbsorbedTable : ITableElement, IComparable<AbsorbedTable>
    {
        private Rectangle _rect;
        private int _pageNum;
        private readonly List<AbsorbedRow> _rows = new List<AbsorbedRow>();

        /// <summary>
        /// Uses the passed list directly rather than a copy, so the caller's later changes to it
        /// are seen in RowList.
        /// </summary>
        internal AbsorbedTable(List<AbsorbedRow> rows)
        {
            _rows = rows;
        }

        internal AbsorbedTable(AbsorbedRow row)
        {
            AddRow(row);
        }

        /// <summary>
        /// Gets the collection of absorbed rows as readonly IList
        /// </summary>
        public IList<AbsorbedRow> RowList
        {
            get { return _rows.AsReadOnly(); }
        }

        /// <summary>
        /// Get absorbed table rectangle
        /// </summary>
        public Rectangle Rectangle
        {
            get { return _rect; }
        }

        internal void SetRectangle(Rectangle rectangle)
        {
            _rect = rectangle;
        }

        /// <summary>
        /// Get absorbed table page num
        /// </summary>
        public int PageNum
        {
            get { return _pageNum; }
        }

        /// <summary>
        /// PageNum stays 0 until this is called.
        /// </summary>
        internal void SetPageNumber(int pageNum)
        {
            _pageNum = pageNum;
        }

        internal void AddRow(AbsorbedRow row)
        {
            _rows.Add(row);
        }

        internal void UpdateRectangle()
        {
            // An empty table leaves its rectangle as it was previously set.
            if (_rows.Count == 0)
                return;

            var xMax = _rows[0].Rectangle.UpperRightX;
            var yMax = _rows[0].Rectangle.UpperRightY;
            var xMin = _rows[_rows.Count - 1].Rectangle.LowerLeftX;
            var yMin = _rows[_rows.Count - 1].Rectangle.LowerLeftY;

            _rect = new Rectangle(xMin, yMin, xMax, yMax, true);
        }

        public int CompareTo(AbsorbedTable other)
        {
            int result = Math.Floor(other.Rectangle.UpperRightY).CompareTo(Math.Floor(Rectangle.UpperRightY));
            if (result != 0)
            {
                return result;
            }
            return Math.Floor(Rectangle.LowerLeftX).CompareTo(Math.Floor(other.Rectangle.LowerLeftX));
        }
    }
}
