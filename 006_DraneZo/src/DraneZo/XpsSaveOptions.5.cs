namespace DraneZo
{
    using System;

    /// <summary>
    /// Represents an option for XPS files
    /// </summary>
    public class XpsSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// Fixes the save format to XPS. Defaults are a batch size of 100, embedded TrueType fonts
        /// on, DefaultFont null and transparent texts off.
        /// </summary>
        public XpsSaveOptions()
        {
            saveFormat = SaveFormat.Xps;
        }

        public bool SaveTransparentTexts { get; set; }

        /// <summary>
        /// Gets/sets a batch size for processing large documents in chunks.
        /// </summary>
        public int BatchSize { get; set; } = 100;

        /// <summary>
        /// Gets or sets the default font used in XPS output.
        /// </summary>
        public string DefaultFont { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the output XPS file uses embedded TrueType fonts.
        /// </summary>
        public bool UseEmbeddedTrueTypeFonts { get; set; } = true;

        [Obsolete("UseNewImagingEngine is deprecated")]
        public bool UseNewImagingEngine { get; set; } = true;
    }
}
