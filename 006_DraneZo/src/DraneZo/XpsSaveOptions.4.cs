using System;

namespace DraneZo
{
    /// <summary>
    /// Options for Xps converter.
    /// </summary>
    public class XpsSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// Stays null until set, meaning no default font name was supplied.
        /// </summary>
        private string _defaultFont;
        /// <summary>
        /// Transparent text is off unless requested.
        /// </summary>
        private bool _saveTransparentTexts = false;
        /// <summary>
        /// Default batch of 100 pages. The setter does no range check, so zero or negative values
        /// are kept as given.
        /// </summary>
        private int _batchSize = 100;
        /// <summary>
        /// Still stored and returned so the obsolete property keeps its get and set behaviour.
        /// </summary>
        private bool useNewImagingEngine = true;
        private bool _useEmbeddedTrueTypeFonts = true;

        /// <summary>
        /// Creates XpsSaveOptions and sets format to XPS
        /// </summary>
        public XpsSaveOptions()
        {
            // Assigned after the base constructor has run, so it overrides any format set there.
            this.SaveFormat = SaveFormat.Xps;
        }

        /// <summary>
        /// Gets or sets a value that indicates whether to save PDF texts as transparent
        /// </summary>
        public bool SaveTransparentTexts
        {
            get
            {
                return _saveTransparentTexts;
            }

            set
            {
                _saveTransparentTexts = value;
            }
        }

        /// <summary>
        /// Gets or sets integral number that allows configures number of pages to process in one batch. Fewer value - less memory consumption, more value - higher performance.
        /// </summary>
        public int BatchSize { get => _batchSize; set => _batchSize = value; }

        /// <summary>
        /// Use this property for customization of the default font name.
        /// 
        /// If there are absent font file or unnamed ttf font in the Pdf file, that have been converted to XAML format, then the default font will be used.
        /// 
        /// Please, notice that the name of the font is in "Family Name" format. The "Style" propery will setup the font style for used font selection mechanism.
        /// </summary>
        public string DefaultFont { get => _defaultFont; set => _defaultFont = value; }

        /// <summary>
        /// Use newer version of imaging package for image conversion. The parameter is obsolete.
        /// </summary>
        [Obsolete("UseNewImagingEngine is deprecated")]
        public bool UseNewImagingEngine { get => useNewImagingEngine; set => useNewImagingEngine = value; }

        /// <summary>
        /// Use embedded true type font. The font should be defined in resources of the input PDF document. If not set, or font is not available, default fonts Lato, LatoBold will be used.
        /// </summary>
        public bool UseEmbeddedTrueTypeFonts { get => _useEmbeddedTrueTypeFonts; set => _useEmbeddedTrueTypeFonts = value; }
    }
}
