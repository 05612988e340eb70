namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for Resize pages operation
    /// </summary>
    public sealed class ResizeOptions : OrganizerBaseOptions
    {
        private PageSize _pageSize;

        /// <summary>
        /// Instance constructor of Resize pages operation options
        /// </summary>
        public ResizeOptions()
            : base()
        {
            // Starts at A4. The setter stores whatever size is assigned, with no validation.
            this.PageSize = PageSize.A4;
        }

        /// <summary>
        /// Get or set target size of PDF file
        /// </summary>
        public PageSize PageSize
        {
            get { return _pageSize; }
            // Stored as given, with no check that the size is usable.
            set { _pageSize = value; }
        }
    }
}
