namespace DraneZo.LowCode
{
    /// <summary>
    /// Target page size for resizing; it starts as A4, so it always has a value until set
    /// otherwise.
    /// </summary>
    public sealed class ResizeOptions : OrganizerBaseOptions
    {
        private PageSize _PageSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResizeOptions"/> class.
        /// </summary>
        public ResizeOptions()
        {
            this.PageSize = DraneZo.PageSize.A4;
        }

        /// <summary>
        /// Gets or sets the size of the page.
        /// </summary>
        /// <value>The size of the page.</value>
        public PageSize PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }
    }
}
