namespace DraneZo
{
    public sealed class SvgLoadOptions : LoadOptions
    {
        PageInfo _pageInfo = new PageInfo();

        public SvgLoadOptions()
        {
            LoadFormat = LoadFormat.SVG;

            // Margins start at zero rather than the PageInfo defaults. Assigning a new PageInfo
            // replaces this object, so the new object's own margins apply instead.
            _pageInfo.Margin.Left = 0.0;
            _pageInfo.Margin.Right = 0.0;
            _pageInfo.Margin.Top = 0.0;
            _pageInfo.Margin.Bottom = 0.0;
        }

        public PageInfo PageInfo
        {
            get { return _pageInfo; }
            set { _pageInfo = value; }
        }

        /// <summary>
        ///true if the size of the page should be automatically adjusted to the document size.
        /// </summary>
        public bool AdjustPageSize { get; set; }

        /// <summary>
        /// Specifies choice of conversion engine for SVG.
        /// </summary>
        public enum ConversionEngines
        {
            /// <summary>
            /// Legacy Engine.
            /// </summary>
            LegacyEngine,

            /// <summary>
            /// New Engine.
            /// </summary>
            NewEngine
        }

        /// <summary>
        /// Conversion engine, LegacyEngine is default
        /// </summary>
        public ConversionEngines ConversionEngine;

        /// <summary>
        /// Null until SetBaseUri is called. GetBaseUri returns it unchanged.
        /// </summary>
        string baseDir;

        internal string GetBaseUri()
        {
            return baseDir;
        }

        internal void SetBaseUri(string v)
        {
            baseDir = v;
        }
    }
}
