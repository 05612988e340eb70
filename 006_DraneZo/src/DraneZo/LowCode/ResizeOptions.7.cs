namespace DraneZo.LowCode
{
    /// <summary>
    /// Resize options class
    /// </summary>
    public sealed class ResizeOptions : OrganizerBaseOptions
    {
        #region Fields
        private PageSize _pageSize;
        #endregion

        #region Constructors
        public ResizeOptions()
        {
            // A4 is the default, so a resize always has a target size even if PageSize is never
            // set.
            this.PageSize = DraneZo.PageSize.A4;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the page size.
        /// </summary>
        public PageSize PageSize { get => _pageSize; set => _pageSize = value; }
        #endregion

    }
}
