namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options for creating a form field.
    /// </summary>
    public abstract class FormFieldCreateOptions : FormFieldOptions
    {
        /// <summary>
        /// The page number is stored as given, with no range check here.
        /// </summary>
        int pageNum;
        /// <summary>
        /// The Rectangle is kept by reference, so later changes to it by the caller are seen here.
        /// </summary>
        Rectangle rect;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormFieldCreateOptions"/> class.
        /// </summary>
        /// <param name="pageNum">The page number.</param>
        /// <param name="rect">The rectangle.</param>
        protected FormFieldCreateOptions(int pageNum, Rectangle rect) : base()
        {
            // The constructor goes through the internal setters, which code in the same assembly
            // can also call after construction to change either value.
            SetPageNumber(pageNum);
            SetRectangle(rect);
        }

        /// <summary>
        /// Gets the page number.
        /// </summary>
        /// <returns>The page number.</returns>
        internal int GetPageNumber()
        { 
            return pageNum; 
        }

        /// <summary>
        /// Sets the page number.
        /// </summary>
        /// <param name="value">The page number.</param>
        internal void SetPageNumber(int value) => pageNum = value;


        /// <summary>
        /// Gets the rectangle.
        /// </summary>
        /// <returns>The rectangle.</returns>
        internal Rectangle GetRectangle() { return rect; }

        /// <summary>
        /// Sets the rectangle.
        /// </summary>
        /// <param name="value">The rectangle.</param>
        internal void SetRectangle(Rectangle value) => rect = value;
    }
}
