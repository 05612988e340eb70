/*
 * Holds one table cell: its own rectangle built from the given corners, its column span and border
 * info, and a collection of text fragments added and cleared through the internal methods.
 * CompareTo puts cells in reading order, top first and then left to right, comparing whole-unit
 * coordinates so small vertical differences still count as one line.
 */
using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Class reflects cell float object.
    /// </summary>
    public class AbsorbedCell : ITableElement, IComparable<AbsorbedCell>
    {
        private readonly Rectangle _rect;
        private readonly int _colspan;
        private readonly BorderInfo _borderInfo;

        private readonly TextFragmentCollection _texts = new TextFragmentCollection();

        /// <summary>
        /// Used without span or border data: the span defaults to one column and the border info
        /// stays unset.
        /// </summary>
        internal AbsorbedCell(Rectangle rectangle)
        {
            _colspan = 1;
            _rect = new Rectangle(rectangle.LowerLeftX, rectangle.LowerLeftY, rectangle.UpperRightX, rectangle.UpperRightY, true);
        }

        internal AbsorbedCell(Rectangle rectangle, int colspan, BorderInfo borderInfo)
        {
            _colspan = colspan;
            _rect = new Rectangle(rectangle.LowerLeftX, rectangle.LowerLeftY, rectangle.UpperRightX, rectangle.UpperRightY, true);
            _borderInfo = borderInfo;
        }

        /// <summary>
        /// Gets the text fragments of the cell
        /// </summary>
        public TextFragmentCollection TextFragments
        {
            get { return _texts; }
        }

        /// <summary>
        /// Always returns true, and fragments are appended with no duplicate check.
        /// </summary>
        internal bool AddTextFragment(TextFragment textFragment)
        {
            _texts.Add(textFragment);
            return true;
        }

        internal bool ClearTextFragments()
        {
            _texts.Clear();
            return true;
        }

        /// <summary>
        /// Get absorbed cell rectangle
        /// </summary>
        public Rectangle Rectangle
        {
            get { return _rect; }
        }

        /// <summary> 
        /// Number of columns spanned 
        /// </summary> 
        public int ColSpan
        {
            get { return _colspan; }
        }

        /// <summary>
        /// Returns border info of the cell
        /// </summary>
        public BorderInfo BorderInfo
        {
            get { return _borderInfo; }
        }

        public int CompareTo(AbsorbedCell other)
        {
            // The operands are swapped so a higher top edge sorts first; tops of 700.6 and 700.2
            // both floor to 700, so such cells tie and fall through to the left-edge test.
            int result = Math.Floor(other.Rectangle.UpperRightY).CompareTo(Math.Floor(Rectangle.UpperRightY));
            if (result != 0)
            {
                return result;
            }
            return Math.Floor(Rectangle.LowerLeftX).CompareTo(Math.Floor(other.Rectangle.LowerLeftX));
        }
    }
}
