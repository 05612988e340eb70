namespace DraneZo {
    /// <summary>Save option for conversion with an XPS extension.</summary>
    public class XpsSaveOptions : UnifiedSaveOptions, IPipelineOptions {
        /// <summary>
        /// This is null until set, so no default font is applied unless the caller chooses one.
        /// </summary>
        private string defaultFont;
        private bool saveTransparentTexts;
        /// <summary>
        /// Defaults to 100. The setter does not check the value, so zero or negative values are
        /// stored as given.
        /// </summary>
        private int batchSize = 100;
        private bool useNewImagingEngine = true;
        private bool useEmbeddedTrueTypeFonts = true;
        
        /// <summary>Constructor</summary>
        public XpsSaveOptions() {
            // This marks the options as XPS output.
            this.hivw = SaveFormat.Xps;
        }
        
        /// <summary>
        /// Gets or Sets boolean property indicating whether transparent texts have to be saved
        /// </summary>
        public bool SaveTransparentTexts {
            get {
                return this.saveTransparentTexts;
            }
            set {
                this.saveTransparentTexts = value;
            }
        }
        
        /// <summary>Gets or sets batch size for XPS saving.</summary>
        public int BatchSize {
            get {
                return this.batchSize;
            }
            set {
                this.batchSize = value;
            }
        }
        
        /// <summary>Gets or sets default font if no original font could be found in the source document.</summary>
        public string DefaultFont {
            get {
                return this.defaultFont;
            }
            set {
                this.defaultFont = value;
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether embedded TrueType fonts should be converted to CFF (old Type1 format) and embed this font.
        /// This option applies to TrueType fonts with MacRoman character set.
        /// </summary>
        public bool UseEmbeddedTrueTypeFonts {
            get {
                return this.useEmbeddedTrueTypeFonts;
            }
            set {
                this.useEmbeddedTrueTypeFonts = value;
            }
        }
        
        /// <summary>Gets or sets whether to use new imaging engine.</summary>
        [System.Obsolete("UseNewImagingEngine is deprecated")]
        public bool UseNewImagingEngine {
            get {
                return this.useNewImagingEngine;
            }
            set {
                this.useNewImagingEngine = value;
            }
        }
    }
}
