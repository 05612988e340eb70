using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Implements the representation of the table with absorbed cells.
    /// </summary>
    public class AbsorbedTable : ITableElement, IComparable<AbsorbedTable>
    {
        private Rectangle rectangle;
        private readonly List<AbsorbedRow> rows = new List<AbsorbedRow>();
        /// <summary>
        /// 0 until SetPageNum is called.
        /// </summary>
        private int pageNum;

        /// <summary>
        /// The list is kept as given, not copied, so later changes by the caller show in RowList.
        /// </summary>
        internal AbsorbedTable(List<AbsorbedRow> rows)
        {
            this.rows = rows;
        }

        internal AbsorbedTable(AbsorbedRow absorbedRow)
        {
            AddRow(absorbedRow);
        }

        /// <summary>
        /// Gets the read-only list of the rows of the table.
        /// </summary>
        public IList<AbsorbedRow> RowList
        {
            get { return rows.AsReadOnly(); }
        }

        /// <summary>
        /// Gets the rectangle of the table.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return rectangle; }
        }

        internal void SetTableRectangle(Rectangle value)
        {
            this.rectangle = value;
        }

        /// <summary>
        /// Gets the number of the page the table is on.
        /// </summary>
        public int PageNum
        {
            get { return pageNum; }
        }

        internal void SetPageNum(int value)
        {
            this.pageNum = value;
        }

        internal void AddRow(AbsorbedRow value)
        {
            rows.Add(value);
        }

        /// <summary>
        /// Right and top come from the first row, left and bottom from the last, so rows must be
        /// ordered top to bottom. An empty table keeps its previous rectangle.
        /// </summary>
        internal void UpdateTableRectangle()
        {
            if (rows.Count == 0)
            {
                return;
            }
            double right = rows[0].Rectangle.URX;
            double top = rows[0].Rectangle.URY;
            double left = rows[rows.Count - 1].Rectangle.LLX;
            double bottom = rows[rows.Count - 1].Rectangle.LLY;
            rectangle = new Rectangle(left, bottom, right, top, true);
        }

        /// <summary>
        /// Compares the current representation with the <see cref="AbsorbedTable"/> instance.
        /// The comparison is based primarily on the upper boundary of the table, then based on the left boundary of the table.
        /// </summary>
        /// <param name="other">The other <see cref="AbsorbedTable"/> to compare.</param>
        /// <returns>A negative number, zero, or a positive number, as this object is less than, equal to, or greater than the specified <see cref="AbsorbedTable"/>.</returns>
        public int CompareTo(AbsorbedTable other)
        {
            // Tables with the higher top edge come first, then the smaller left edge. Both edges
            // are floored, so 500.3 and 500.8 count as equal.
            int result = Math.Floor(other.Rectangle.URY).CompareTo(Math.Floor(this.Rectangle.URY));
            if (result != 0)
                return result;
            return Math.Floor(this.Rectangle.LLX).CompareTo(Math.Floor(other.Rectangle.LLX));
        }
    }
}
