using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Form field options when creating a form
    /// </summary>
    public abstract class FormFieldCreateOptions : FormFieldOptions
    {
        /// <summary>
        /// The page number is stored as given, with no range check. Numbering starts at 1.
        /// </summary>
        private int _pageNum;
        /// <summary>
        /// Holds the caller's rectangle, not a copy of it.
        /// </summary>
        private Rectangle _rect;

        /// <summary>
        /// Form field creation options
        /// </summary>
        /// <param name="pageNum">
        /// The page number of the form where the field is to be created.
        /// Page numbering starts from 1.
        /// </param>
        /// <param name="rect">
        /// The size and position of the field.
        /// </param>
        protected FormFieldCreateOptions(int pageNum, Rectangle rect)
        {
            // Goes through the internal setters, which assign the values without any checks.
            SetPageNumber(pageNum);
            SetRectangle(rect);
        }

        internal int GetPageNumber()
        {
            return _pageNum;
        }

        internal void SetPageNumber(int pageNum)
        {
            _pageNum = pageNum;
        }

        internal Rectangle GetRectangle()
        {
            return _rect;
        }

        internal void SetRectangle(Rectangle rect)
        {
            _rect = rect;
        }
    }
}
