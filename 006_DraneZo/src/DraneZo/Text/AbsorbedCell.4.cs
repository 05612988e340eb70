using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Implements the representation of the cell in the table with absorbed cells.
    /// </summary>
    public class AbsorbedCell : ITableElement, IComparable<AbsorbedCell>
    {
        private readonly Rectangle rectangle;
        private readonly int colSpan;
        private readonly BorderInfo borderInfo;
        private readonly TextFragmentCollection textFragments = new TextFragmentCollection();

        internal AbsorbedCell(Rectangle bounds)
        {
            // A cell built from bounds alone spans one column and has no border info.
            colSpan = 1;
            // The bounds are copied into a new rectangle, so later changes to the passed rectangle
            // do not move the cell.
            rectangle = new Rectangle(bounds.LLX, bounds.LLY, bounds.URX, bounds.URY, true);
        }

        internal AbsorbedCell(Rectangle bounds, int colSpan, BorderInfo borderInfo)
        {
            this.colSpan = colSpan;
            rectangle = new Rectangle(bounds.LLX, bounds.LLY, bounds.URX, bounds.URY, true);
            this.borderInfo = borderInfo;
        }

        /// <summary>
        /// Gets TextFragmentCollection that represents absorbed cell in page text.
        /// </summary>
        public TextFragmentCollection TextFragments
        {
            get { return textFragments; }
        }

        internal bool AddTextFragment(TextFragment textFragment)
        {
            // Always returns true and does not check for duplicates.
            textFragments.Add(textFragment);
            return true;
        }

        internal bool ClearTextFragments()
        {
            textFragments.Clear();
            return true;
        }

        /// <summary>
        /// Gets the rectangle of the cell.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return rectangle; }
        }

        /// <summary>
        /// Gets the number of columns the cell spans.
        /// </summary>
        public int ColSpan
        {
            get { return colSpan; }
        }

        /// <summary>
        /// Gets the border info of the cell.
        /// </summary>
        public BorderInfo BorderInfo
        {
            get { return borderInfo; }
        }

        /// <summary>
        /// Compares the current representation with the <see cref="AbsorbedCell"/> instance.
        /// The comparison is primarily based on the rectangle coordinate of the upper right corner of the cell,
        /// then based on the left boundary rectangle of the cell coordinate.
        /// </summary>
        /// <param name="other">The other <see cref="AbsorbedCell"/> to compare.</param>
        /// <returns>A negative number, zero, or a positive number, as this object is less than, equal to, or greater than the specified <see cref="AbsorbedCell"/>.</returns>
        public int CompareTo(AbsorbedCell other)
        {
            // Cells with the higher top edge come first, then the smaller left edge. Floor treats
            // 700.2 and 700.9 as the same top, while 700.9 and 701.0 differ. other must not be
            // null.
            int result = Math.Floor(other.Rectangle.URY).CompareTo(Math.Floor(this.Rectangle.URY));
            if (result != 0)
                return result;
            return Math.Floor(this.Rectangle.LLX).CompareTo(Math.Floor(other.Rectangle.LLX));
        }
    }
}
