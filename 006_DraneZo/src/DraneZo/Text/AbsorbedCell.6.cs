using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Gets information about the cell with borders, which absorbs text.
    /// </summary>
    public class AbsorbedCell : ITableElement, IComparable<AbsorbedCell>
    {
        readonly Rectangle rectangle;
        readonly int colSpan;
        readonly BorderInfo borderInfo;
        readonly TextFragmentCollection absorbedTextList = new TextFragmentCollection();

        /// <summary>
        /// This constructor sets ColSpan to 1 and leaves BorderInfo null.
        /// </summary>
        internal AbsorbedCell(Rectangle rect)
        {
            this.colSpan = 1;
            // The rectangle is copied, so later changes to the caller's rect do not affect the
            // cell.
            this.rectangle = new Rectangle(rect.LLX, rect.LLY, rect.URX, rect.URY, true);
        }

        internal AbsorbedCell(Rectangle rect, int colSpan, BorderInfo borderInfo)
        {
            this.colSpan = colSpan;
            this.rectangle = new Rectangle(rect.LLX, rect.LLY, rect.URX, rect.URY, true);
            this.borderInfo = borderInfo;
        }

        /// <summary>
        /// Список строк с информацией о позиции, форматировании и тексте, которые содержит данная ячейка.
        /// </summary>
        public TextFragmentCollection TextFragments
        {
            get { return this.absorbedTextList; }
        }

        /// <summary>
        /// This always returns true. Fragments are appended in call order with no duplicate check.
        /// </summary>
        internal bool AddFragment(TextFragment textLine)
        {
            this.absorbedTextList.Add(textLine);
            return true;
        }

        internal bool ClearFragments()
        {
            this.absorbedTextList.Clear();
            return true;
        }

        /// <summary>
        /// Область ячейки.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return this.rectangle; }
        }

        /// <summary>
        /// Количество колонок, которое занимает ячейка.
        /// </summary>
        public int ColSpan
        {
            get { return this.colSpan; }
        }

        /// <summary>
        /// Sets border properties of the <see cref="AbsorbedCell">cell</see>. 
        /// </summary>
        public BorderInfo BorderInfo
        {
            get { return this.borderInfo; }
        }

        /// <summary>
        /// Implementation of <code>IComparable<AbsorbedCell></code> to compare different rectangles
        /// </summary >
        public int CompareTo(AbsorbedCell other)
        {
            // Cells sort by top edge descending, so the higher cell comes first, then by left edge
            // ascending. Edges are floored first. For example, URY 700.2 and 700.9 both floor to
            // 700, so LLX decides the order.
            int temp = Math.Floor(other.Rectangle.URY).CompareTo(Math.Floor(Rectangle.URY));
            if (temp != 0)
            {
                return temp;
            }

            return Math.Floor(Rectangle.LLX).CompareTo(Math.Floor(other.Rectangle.LLX));
        }
    }


    /// <summary>
    /// Gets available information about table row with its bounds and columns.
    /// </summary>
    public class AbsorbedRow : ITableElement, IComparable<AbsorbedRow>
    {
        /// <summary>
        /// This stays null until SetRectangle runs, or UpdateRectangle runs with at least one cell.
        /// </summary>
        Rectangle bounds;
        readonly System.Collections.Generic.List<AbsorbedCell> cells = new System.Collections.Generic.List<AbsorbedCell>();

        /// <summary>
        /// An internal constructor of the class. Builds information about table row. 
        /// </summary>
        /// <param name="cells">List of columns in the row</param> 
        internal AbsorbedRow(System.Collections.Generic.List<AbsorbedCell> cells)
        {
            // The caller's list itself is stored, not a copy. Later changes by the caller show
            // through CellList, and AddCell writes into it.
            this.cells = cells;
        }

        /// <summary>
        /// An internal constructor of the class. Accepts information about table row. 
        /// </summary>
        /// <param name="cell">Information about table row</param> 
        internal AbsorbedRow(AbsorbedCell cell)
        {
            this.AddCell(cell);
        }

        /// <summary>
        /// List of columns in the row.
        /// </summary>
        public System.Collections.Generic.IList<AbsorbedCell> CellList
        {
            // AsReadOnly wraps the live list. Callers cannot modify it but do see later AddCell
            // calls.
            get { return this.cells.AsReadOnly(); }
        }

        /// <summary>
        /// Region of the row.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return this.bounds; }
        }

        internal void SetRectangle(Rectangle rectangle)
        {
            this.bounds = rectangle;
        }

        internal void AddCell(AbsorbedCell cell)
        {
            this.cells.Add(cell);
        }

        internal void UpdateRectangle()
        {
            // With no cells, the existing bounds are left unchanged.
            if (this.cells.Count == 0)
            {
                return;
            }

            // The bounds run from the first cell's (LLX, LLY) to the last cell's (URX, URY), and
            // cells in between are not read, so list order decides the result. For example, first
            // cell (10, 500, 60, 520) and last cell (200, 500, 260, 520) give (10, 500, 260, 520).
            double URx = this.cells[0].Rectangle.LLX, URy = this.cells[0].Rectangle.LLY,
            LLx = this.cells[this.cells.Count - 1].Rectangle.URX, LLy = this.cells[this.cells.Count - 1].Rectangle.URY;

            this.bounds = new Rectangle(URx, URy, LLx, LLy, true);
        }

        /// <summary>
        /// Implementation of <code>IComparable<AbsorbedRow></code> to compare different rectangles
        /// </summary >
        public int CompareTo(AbsorbedRow other)
        {
            // Rows sort by left edge ascending, then bottom edge descending, without flooring.
            // Both rows need bounds set, or reading LLX throws NullReferenceException.
            int temp = Rectangle.LLX.CompareTo(other.Rectangle.LLX);
            if (temp != 0)
            {
                return temp;
            }

            return other.Rectangle.LLY.CompareTo(Rectangle.LLY);
        }
    }

    /// <summary>
    /// Gets available information about table with its bounds, page number and rows.  
    /// </summary> 
    public class AbsorbedTable : ITableElement, IComparable<AbsorbedTable>
    {
        Rectangle rectangle;
        /// <summary>
        /// This stays 0 until SetPageNumber runs.
        /// </summary>
        int pageNum;

        readonly System.Collections.Generic.List<AbsorbedRow> rows = new System.Collections.Generic.List<AbsorbedRow>();

        /// <summary>
        ///  An internal constructor of the class. Accepts rows of the table.
        /// </summary>
        /// <param name="rows">Rows of the table</param> 
        internal AbsorbedTable(System.Collections.Generic.List<AbsorbedRow> rows)
        {
            // The caller's list itself is stored, so later changes by the caller show through
            // RowList.
            this.rows = rows;
        }

        /// <summary>
        /// An internal constructor of the class. Accepts information about table row. 
        /// </summary>
        /// <param name="row">Information about table row</param> 
        internal AbsorbedTable(AbsorbedRow row)
        {
            this.AddRow(row);
        }

        /// <summary>
        /// List of rows in the table.
        /// </summary>
        public System.Collections.Generic.IList<AbsorbedRow> RowList
        {
            get { return this.rows.AsReadOnly(); }
        }

        /// <summary>
        /// Region of the table.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return this.rectangle; }
        }

        internal void SetBounds(Rectangle rectangle)
        {
            this.rectangle = rectangle;
        }

        /// <summary>
        /// Get the number of the page where the table is placed.
        /// </summary>
        public int PageNum
        {
            get { return this.pageNum; }
        }

        internal void SetPageNumber(int num)
        {
            this.pageNum = num;
        }

        internal void AddRow(AbsorbedRow row)
        {
            this.rows.Add(row);
        }

        internal void UpdateBounds()
        {
            // With no rows, the existing bounds are left unchanged.
            if (this.rows.Count == 0)
            {
                return;
            }

            // Right and top come from the first row, left and bottom from the last row. For
            // example, first row (10, 700, 300, 720) and last row (10, 500, 300, 520) give (10,
            // 500, 300, 720).
            double rightCorner = this.rows[0].Rectangle.URX, topCorner = this.rows[0].Rectangle.URY,
            leftCorner = this.rows[this.rows.Count - 1].Rectangle.LLX, bottomCorner = this.rows[this.rows.Count - 1].Rectangle.LLY;

            this.rectangle = new Rectangle(leftCorner, bottomCorner, rightCorner, topCorner, true);
        }

        /// <summary>
        /// Implementation of <code>IComparable<AbsorbedTable></code> to compare different rectangles
        /// </summary >
        public int CompareTo(AbsorbedTable other)
        {
            // Tables use the same ordering as AbsorbedCell: floored top edge descending, then
            // floored left edge ascending.
            int temp = Math.Floor(other.Rectangle.URY).CompareTo(Math.Floor(Rectangle.URY));
            if (temp != 0)
            {
                return temp;
            }

            return Math.Floor(Rectangle.LLX).CompareTo(Math.Floor(other.Rectangle.LLX));
        }
    }
}
