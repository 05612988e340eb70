namespace DraneZo.LowCode
{
    /// <summary>
    /// New field create options base class.
    /// </summary>
    public abstract class FormFieldCreateOptions : FormFieldOptions
    {
        /// <summary>
        /// The page number and rectangle are stored as given, with no range or null check. The
        /// internal setters allow both to change after construction.
        /// </summary>
        private int _pageNum;
        private Rectangle _rect;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pageNum">The page number of the page where the field placed.</param>
        /// <param name="rect">Location of field's low-left and upper-right angles.</param>
        protected FormFieldCreateOptions(int pageNum, Rectangle rect)
        {
            SetPageNumber(pageNum);
            SetRect(rect);
        }

        internal int GetPageNumber() => _pageNum;

        internal void SetPageNumber(int pageNum)
        {
            _pageNum = pageNum;
        }

        internal Rectangle GetRect() => _rect;

        internal void SetRect(Rectangle rect)
        {
            _rect = rect;
        }
    }
}
