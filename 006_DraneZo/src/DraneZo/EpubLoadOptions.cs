namespace DraneZo
{
    /// <summary>
    /// Specifies the set of options available for the PDF documents to be loaded.
    /// </summary>
    public sealed class EpubLoadOptions : LoadOptions
    {
        private string _customCss;

        /// <summary>
        /// Defaults to A4, converted into a System.Drawing size so it can be replaced whole by the
        /// size constructor.
        /// </summary>
        private System.Drawing.SizeF _pageSize =
            new System.Drawing.SizeF(DraneZo.PageSize.A4.Width, DraneZo.PageSize.A4.Height);

        /// <summary>
        /// Default margin: 90 left and right, 72 top and bottom, if MarginInfo takes left, bottom,
        /// right, top.
        /// </summary>
        private MarginInfo _margin = new MarginInfo(90, 72, 90, 72);

        /// <summary>
        /// Specifies the modes in which the margin area will be used when PageSizeAdjustmentMode has Use value.
        /// </summary>
        public MarginsAreaUsageModes MarginsAreaUsageMode;

        /// <summary>
        /// Specifies the modes in which the page size of static content will be adjusted.
        /// </summary>
        public PageSizeAdjustmentModes PageSizeAdjustmentMode;

        /// <summary>
        /// Initializes a new instance of <see cref="EpubLoadOptions"/> class.
        /// </summary>
        public EpubLoadOptions()
        {
            // Both constructors must set the load format, since the base class does not fix it to
            // EPUB.
            LoadFormat = LoadFormat.EPUB;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="EpubLoadOptions"/> class.
        /// </summary>
        public EpubLoadOptions(System.Drawing.SizeF pageSize)
        {
            LoadFormat = LoadFormat.EPUB;
            // Only settable here; PageSize has no setter, so the size is fixed after construction.
            _pageSize = pageSize;
        }

        /// <summary>
        /// Gets the page size of static content.
        /// </summary>
        public System.Drawing.SizeF PageSize
        {
            get => _pageSize;
        }

        /// <summary>
        /// Gets or sets margin in PostScript points. Predefined value instance available in the <see cref="MarginInfo"/>.
        /// </summary>
        public MarginInfo Margin
        {
            get => _margin;
            set => _margin = value;
        }

        /// <summary>
        /// Gets or sets custom css. Used to set custom font e.q.
        /// </summary>
        public string CustomCss
        {
            get => _customCss;
            // Null by default, meaning no custom stylesheet is supplied.
            set => _customCss = value;
        }
    }
}
