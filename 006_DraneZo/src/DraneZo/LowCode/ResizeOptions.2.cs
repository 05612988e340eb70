namespace DraneZo.LowCode
{
    /// <summary>
    /// Defines options to resize PDF document.
    /// </summary>
    public sealed class ResizeOptions : OrganizerBaseOptions
    {
        private PageSize _pageSize;

        /// <exclude />
        public ResizeOptions()
        {
            // Defaults to A4, so a resize with no chosen size still produces A4 pages.
            PageSize = PageSize.A4;
        }

        /// <summary>
        /// Gets or sets new size of PDF document's pages. In case if <see cref="PageSize"/>.Width and <see cref="PageSize"/>.Height values not equal,
        /// the page orientation will be modified to landscape or portrait.
        /// </summary>
        public PageSize PageSize 
        { 
            get { return _pageSize; }
            set { _pageSize = value; }
        }
    }
}
