/*
 * Groups cells into one table row with a bounding rectangle that is either set directly or derived
 * from its cells. UpdateRectangle takes the lower-left corner of the first cell and the
 * upper-right corner of the last, so it relies on cells being added left to right. CompareTo
 * orders rows by raw left edge, then by bottom edge in descending order.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Class reflects row float object.
    /// </summary>
    public class AbsorbedRow : ITableElement, IComparable<AbsorbedRow>
    {
        private Rectangle _rect;
        private readonly List<AbsorbedCell> _cells = new List<AbsorbedCell>();

        /// <summary>
        /// Keeps the given list itself, not a copy, so later changes the caller makes to it show up
        /// in CellList.
        /// </summary>
        internal AbsorbedRow(List<AbsorbedCell> cells)
        {
            _cells = cells;
        }

        internal AbsorbedRow(AbsorbedCell cell)
        {
            AddCell(cell);
        }

        /// <summary>
        /// Gets the collection of absorbed cells as readonly IList
        /// </summary>
        public IList<AbsorbedCell> CellList
        {
            get { return _cells.AsReadOnly(); }
        }

        /// <summary>
        /// Get absorbed row rectangle
        /// </summary>
        public Rectangle Rectangle
        {
            get { return _rect; }
        }

        internal void SetRectangle(Rectangle rectangle)
        {
            _rect = rectangle;
        }

        internal void AddCell(AbsorbedCell cell)
        {
            _cells.Add(cell);
        }

        internal void UpdateRectangle()
        {
            // With no cells the rectangle keeps whatever value it had before.
            if (_cells.Count == 0)
                return;
            var xMin = _cells[0].Rectangle.LowerLeftX;
            var yMin = _cells[0].Rectangle.LowerLeftY;
            var xMax = _cells[_cells.Count - 1].Rectangle.UpperRightX;
            var yMax = _cells[_cells.Count - 1].Rectangle.UpperRightY;

            _rect = new Rectangle(xMin, yMin, xMax, yMax, true);
        }

        public int CompareTo(AbsorbedRow other)
        {
            int result = Rectangle.LowerLeftX.CompareTo(other.Rectangle.LowerLeftX);
            if (result != 0)
            {
                return result;
            }
            return other.Rectangle.LowerLeftY.CompareTo(Rectangle.LowerLeftY);
        }
    }
}
