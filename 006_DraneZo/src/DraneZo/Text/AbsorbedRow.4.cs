using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Implements the representation of the row in the table with absorbed cells.
    /// </summary>
    public class AbsorbedRow : ITableElement, IComparable<AbsorbedRow>
    {
        private Rectangle rectangle;
        private readonly List<AbsorbedCell> cells = new List<AbsorbedCell>();

        /// <summary>
        /// The list is kept as given, not copied, so later changes by the caller show in CellList.
        /// </summary>
        internal AbsorbedRow(List<AbsorbedCell> cells)
        {
            this.cells = cells;
        }

        internal AbsorbedRow(AbsorbedCell absorbedCell)
        {
            AddCell(absorbedCell);
        }

        /// <summary>
        /// Gets the read-only list of the cells of the row.
        /// </summary>
        public IList<AbsorbedCell> CellList
        {
            // A read-only view over the live list, so it reflects later AddCell calls.
            get { return cells.AsReadOnly(); }
        }

        /// <summary>
        /// Gets the rectangle of the row.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return rectangle; }
        }

        internal void SetRowRectangle(Rectangle value)
        {
            this.rectangle = value;
        }

        internal void AddCell(AbsorbedCell value)
        {
            cells.Add(value);
        }

        /// <summary>
        /// Left and bottom come from the first cell, right and top from the last, so cells must
        /// already be in left-to-right order. An empty row keeps its previous rectangle.
        /// </summary>
        internal void UpdateRowRectangle()
        {
            if (cells.Count == 0)
            {
                return;
            }
            double left = cells[0].Rectangle.LLX;
            double bottom = cells[0].Rectangle.LLY;
            double right = cells[cells.Count - 1].Rectangle.URX;
            double top = cells[cells.Count - 1].Rectangle.URY;
            rectangle = new Rectangle(left, bottom, right, top, true);
        }

        /// <summary>
        /// Compares the current representation with the <see cref="AbsorbedRow"/> instance.
        /// The comparison is based on the rectangle coordinate of the left boundary of the row, then
        /// based on the reverse of the rectangle coordinate of the bottom boundary of the row.
        /// </summary>
        /// <param name="other">The other <see cref="AbsorbedRow"/> to compare.</param>
        /// <returns>A negative number, zero, or a positive number, as this object is less than, equal to, or greater than the specified <see cref="AbsorbedRow"/>.</returns>
        public int CompareTo(AbsorbedRow other)
        {
            // Sorts by left edge, then by bottom edge in descending order, with no flooring,
            // unlike cells and tables. Both rows need a rectangle set first.
            int result = this.Rectangle.LLX.CompareTo(other.Rectangle.LLX);
            if (result != 0)
                return result;
            return other.Rectangle.LLY.CompareTo(this.Rectangle.LLY);
        }
    }
}
