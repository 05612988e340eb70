using System;

namespace DraneZo
{
    /// <summary>
    /// Represents optional parameters used by <see cref="Document.Save(string, SaveFormat)">document save method</see>
    /// to save document in XPS format.
    /// </summary>
    public class XpsSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// Defaults to false, so transparent text is left out unless this is enabled.
        /// </summary>
        private bool _saveTransparentTexts;
        /// <summary>
        /// Defaults to 100; the setter applies no range check.
        /// </summary>
        private int _batchSize = 100;
        /// <summary>
        /// Null by default, meaning no fallback font name is given.
        /// </summary>
        private string _defaultFont;        
        /// <summary>
        /// Defaults to true.
        /// </summary>
        private bool _useEmbeddedTrueTypeFonts = true;
        private bool _useNewImagingEngine = true;

        /// <summary>
        /// Constructs SaveOptions to be used by <see cref="Document.Save(string, SaveFormat)">document save method</see>.
        /// </summary>
        public XpsSaveOptions()
        {
            // Sets the target format so these options produce XPS output.
            this.OutputFormat = DraneZo.SaveFormat.Xps;
        }

        /// <summary>
        /// True to save transparent texts; false to skip transparent texts.
        /// </summary>
        public bool SaveTransparentTexts
        {
            get { return _saveTransparentTexts; }
            set { _saveTransparentTexts = value; }
        }
        /// <summary>
        /// How many image items to process at a time.
        /// </summary>
        public int BatchSize
        {
            get { return _batchSize; }
            set { _batchSize = value; }
        }

        /// <summary>
        /// A font name to be used for rendering document into <see cref="SaveFormat.Xps">XPS</see> format
        /// when document contains invalid or missing font references.
        /// </summary>
        public string DefaultFont
        {
            get
            {
                return _defaultFont;
            }
            set
            {
                _defaultFont = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to save the font attributes in a way so that the fonts can be correctly restored after loading back from the XPS file
        /// </summary>
        public bool UseEmbeddedTrueTypeFonts
        {
            get { return _useEmbeddedTrueTypeFonts; }
            set { _useEmbeddedTrueTypeFonts = value; }
        }

        /// <summary>
        /// deprecated
        /// </summary>
        [Obsolete("UseNewImagingEngine is deprecated")]
        public bool UseNewImagingEngine
        {
            // Still stores and returns its value even though it is marked obsolete.
            get { return _useNewImagingEngine; }
            set { _useNewImagingEngine = value; }
        }
    }
}
