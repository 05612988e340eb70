using System;
using System.Diagnostics.CodeAnalysis;
namespace DraneZo
{
    /// <summary>
    /// Save options for XPS.
    /// </summary>
    public class XpsSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        private string _defaultFont;
        private bool _saveTransparentTexts;
        /// <summary>
        /// Defaults are a batch of 100 pages, embedded TrueType fonts and the imaging engine on,
        /// transparent text off, and no default font (null).
        /// </summary>
        private int _batchSize = 100;
        private bool _useNewImagingEngine = true;
        private bool _useEmbeddedTrueTypeFonts = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="XpsSaveOptions"/> class.
        /// </summary>
        public XpsSaveOptions()
        {
            // Fixes the main save format to XPS whatever the base class assigned.
            MainSaveFormat = DraneZo.SaveFormat.Xps;
        }

        /// <summary>
        ///  Determines whether to save invisible text on output image. Default value is false.
        /// </summary>
        public bool SaveTransparentTexts
        {
            get { return _saveTransparentTexts; }
            set { _saveTransparentTexts = value; }
        }

        /// <summary>
        /// Size in pages of group of pages converted to XPS in the one pass.
        /// </summary>
        /// <remarks>
        /// Default value is 100.
        /// Greater batch size more consumes RAM during conversion, but may increase speed due to performing less number of IO operations.
        /// </remarks>
        public int BatchSize
        {
            get { return _batchSize; }
            // No range check is made, so any integer is stored.
            set { _batchSize = value; }
        }

        /// <summary>
        /// Gets or sets the default font used for conversion when missing fonts are referenced in the source PDF.
        /// </summary>
        /// <value>The default font.</value>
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
        /// Gets or sets a value indicating whether use embedded true type fonts.
        /// </summary>
        /// <value><c>true</c> if use embedded true type fonts; otherwise, <c>false</c>.</value>
        public bool UseEmbeddedTrueTypeFonts
        {
            get
            {
                return _useEmbeddedTrueTypeFonts;
            }
            set
            {
                _useEmbeddedTrueTypeFonts = value;
            }
        }

        /// <summary>
        /// Controls whether to use new imaging engine during convert.
        /// The engine provides better quality for low-resolution images after conversion to XPS.
        /// Default value is <c>true</c>
        /// </summary>
        [Obsolete("UseNewImagingEngine is deprecated")]
        [SuppressMessage("ReSharper", "UnusedMember.Global", Justification = "Must be published.")]
        [SuppressMessage("ReSharper", "UnusedParameter.Global", Justification = "Must be published.")]
        public bool UseNewImagingEngine
        {
            // Still stored and returned so existing callers keep compiling, and the attributes
            // silence the unused-member warnings.
            get { return _useNewImagingEngine; }
            set { _useNewImagingEngine = value; }
        }
    }
}
