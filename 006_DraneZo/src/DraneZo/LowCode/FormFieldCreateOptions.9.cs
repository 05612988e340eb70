namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options that are required to create and add form field to document using <see cref="FormEditor"/>.
    /// </summary>
    public abstract class FormFieldCreateOptions : FormFieldOptions
    {
        private int _pageNumber;

        private Rectangle _rect;

        /// <summary>
        /// The page number and rectangle are stored as given, with no range or null check here.
        /// Both can be changed later through the setters.
        /// </summary>
        protected FormFieldCreateOptions(int pageNum, Rectangle rect)
        {
            SetPageNumber(pageNum);
            SetRect(rect);
        }

        internal int GetPageNumber()
        {
          return _pageNumber;
        }

        internal void SetPageNumber(int num)
        {
            _pageNumber = num;
        }

        internal Rectangle GetRect()
        {
            return _rect;
        }

        internal void SetRect(Rectangle rect)
        {
            _rect = rect;
        }
    }
}
