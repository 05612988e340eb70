using System;
namespace DraneZo
{
    /// <summary>
    /// Represents save options for XPS-document.
    /// </summary>
    public class XpsSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// Null unless set.
        /// </summary>
        private String _defaultFont;

        /// <summary>
        /// The default is 100. The setter stores any value, including zero or negative ones.
        /// </summary>
        private int _batchSize = 100;

        private bool _useNewImagingEngine = true;

        /// <summary>
        /// The default is false.
        /// </summary>
        private bool _saveTransparentTexts = false;

        /// <summary>
        /// The default is true.
        /// </summary>
        private bool _useEmbeddedTrueTypeFonts = true;

        /// <summary>
        /// Create instance of XpsSaveOptions class
        /// </summary>
        public XpsSaveOptions()
        {
            // Set after the base constructor runs, so this format replaces any value the base
            // assigned.
            this.Format = SaveFormat.Xps;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to save transparent texts as is, or to make them visible.
        /// </summary>
        public bool SaveTransparentTexts
        {
            get { return this._saveTransparentTexts; }
            set { this._saveTransparentTexts = value; }
        }

        /// <summary>
        /// Gets or sets pages batch size while processing.
        /// Optional parameter, 100 by default.
        /// </summary>
        public int BatchSize
        {
            get { return this._batchSize; }
            set { this._batchSize = value; }
        }

        /// <summary>
        /// Gets or sets default Font.
        /// </summary>
        public String DefaultFont
        {
            get { return this._defaultFont; }
            set { this._defaultFont = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use embedded embedded TrueType fonts.
        /// </summary>
        public bool UseEmbeddedTrueTypeFonts
        {
            get { return this._useEmbeddedTrueTypeFonts; }
            set { this._useEmbeddedTrueTypeFonts = value; }
        }

        /// <summary>
        /// Gets a value indicating whether to use new imaging engine. True by default.
        /// </summary>
        [System.Obsolete("UseNewImagingEngine is deprecated")]
        public bool UseNewImagingEngine
        {
            // The property still stores and returns its value even though it is marked obsolete.
            get { return this._useNewImagingEngine; }
            set { this._useNewImagingEngine = value; }
        }
    }
}
