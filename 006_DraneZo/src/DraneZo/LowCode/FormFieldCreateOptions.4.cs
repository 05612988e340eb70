/*
 * Base for field creation options, which adds a target page number and rectangle to the shared
 * field settings.
 */
namespace DraneZo.LowCode
{
    public abstract class FormFieldCreateOptions : FormFieldOptions
    {
        private int pageNumber;
        private Rectangle rectangle;
        #region Constructor
        /// <summary>
        /// Both values are stored through the internal setters without any check, and the same
        /// setters can replace them later.
        /// </summary>
        protected FormFieldCreateOptions(int pageNum, Rectangle rect) 
        {
            SetPageNumber(pageNum);
            SetRectangle(rect);
        }
        #endregion
        #region Methods
        internal int GetPageNumber()
        {
            return pageNumber;
        }
        internal void SetPageNumber(int a)
        {
            pageNumber = a;
        }
        internal Rectangle GetRectangle()
        {
            return rectangle;
        }
        internal void SetRectangle(Rectangle a)
        {
            rectangle = a;
        }
        #endregion
    }
}
