namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for resizing pages of pdf
    /// </summary>
    public sealed class ResizeOptions : OrganizerBaseOptions
    {
        private PageSize pageSize;
        public ResizeOptions()
        {
            // Pages are resized to A4 unless PageSize is set.
            this.PageSize = PageSize.A4;
        }

        /// <summary>
        /// Size of pages
        /// </summary>
        public PageSize PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }
    }
}
