namespace DraneZo.LowCode
{
    /// <summary>
    /// Defines base creation options of the form fields.
    /// </summary>
    public abstract class FormFieldCreateOptions : FormFieldOptions
    {
        /// <summary>
        /// Stored without checks. A page number of 0 or one beyond the document, or a null
        /// rectangle, is not rejected here.
        /// </summary>
        private int pageNum;
        private Rectangle rect;

        /// <summary>
        /// Creates instance of <see cref="FormFieldCreateOptions"/>.
        /// </summary>
        /// <param name="pageNum">Page number of the document.</param>
        /// <param name="rect">Rectangular area of the field.</param>
        protected FormFieldCreateOptions(int pageNum, Rectangle rect)
        {
            // Both values go through the internal setters, which are the same path later
            // adjustments would use.
            this.SetPageNumber(pageNum);
            this.SetRectangle(rect);
        }

        internal int GetPageNumber()
        {
            return this.pageNum;
        }

        internal void SetPageNumber(int value)
        {
            this.pageNum = value;
        }

        internal Rectangle GetRectangle()
        {
            return this.rect;
        }

        internal void SetRectangle(Rectangle value)
        {
            this.rect = value;
        }
    }
}
