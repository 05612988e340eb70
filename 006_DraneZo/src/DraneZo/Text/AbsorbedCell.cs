/*
 * Represents one table cell found on a page: its bounds, column span, optional border data and the
 * text fragments gathered into it. Cells sort from top to bottom by the whole-number part of their
 * top edge, then from left to right by left edge.
 */
using System;


namespace DraneZo.Text
{
    public class AbsorbedCell : ITableElement, IComparable<AbsorbedCell>
    {
        private readonly Rectangle _rectangle;
        private readonly int _colSpan;
        private readonly BorderInfo _borderInfo;
        /// <summary>
        /// Starts empty with the cell, is filled through AddTextFragment and is emptied by
        /// ClearTextFragments.
        /// </summary>
        private readonly TextFragmentCollection _textFragments = new TextFragmentCollection();

        /// <summary>
        /// Constructor for a converted GraphInfo/TableBorderBuilder Cell/ Table.Cell Does not uses BorderInfo or colSpan/ rowSpan
        /// </summary>
        /// <param name="rect">rectangle</param>
        internal AbsorbedCell(Rectangle rect)
        {
            // No span is passed to this constructor, so the cell counts as one column wide and
            // _borderInfo stays null.
            _colSpan = 1;
            // The cell builds its own Rectangle from the given corners instead of keeping a
            // reference to the caller's instance.
            _rectangle = new Rectangle(rect.LLX, rect.LLY, rect.URX, rect.URY, true);
        }

        /// <summary>
        /// Constructor for a converted specialized Cell. Uses BorderInfo and colSpan/ rowSpan
        /// </summary>
        /// <param name="rect">rectangle</param>
        /// <param name="colspan">colspan</param>
        /// <param name="bi">bi</param>
        internal AbsorbedCell(Rectangle rect, int colspan, BorderInfo bi)
        {
            _colSpan = colspan;
            _rectangle = new Rectangle(rect.LLX, rect.LLY, rect.URX, rect.URY, true);
            _borderInfo = bi;
        }

        public TextFragmentCollection TextFragments => _textFragments;

        internal bool AddTextFragment(TextFragment t)
        {
            _textFragments.Add(t);
            return true;
        }

        internal bool ClearTextFragments()
        {
            _textFragments.Clear();
            return true;
        }

        public Rectangle Rectangle => _rectangle;
        public int ColSpan => _colSpan;
        public BorderInfo BorderInfo => _borderInfo;

        public int CompareTo(AbsorbedCell other)
        {
            // The arguments are swapped so that a higher top edge sorts first. Flooring makes tops
            // of 700.4 and 700.9 equal, which leaves the order to the left edge.
            int result = Math.Floor(other.Rectangle.URY).CompareTo(Math.Floor(Rectangle.URY));
            if (result != 0)
            {
                return result;
            }

            return Math.Floor(Rectangle.LLX).CompareTo(Math.Floor(other.Rectangle.LLX));
        }
    }
}
