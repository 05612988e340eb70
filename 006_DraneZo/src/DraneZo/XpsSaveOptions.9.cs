using System;
using DraneZo.Help;

namespace DraneZo
{
    /// <summary>
    /// Save option for XPS document
    /// </summary>
    public class XpsSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// Defaults: batches of 100, no default font, transparent texts off, and embedded TrueType
        /// fonts and the new imaging engine on. The setters accept any value unchecked.
        /// </summary>
        private int m_nBatchSize = 100;
        private string m_sDefaultFont;
        private bool m_bSaveTransparentTexts;
        private bool m_bUseEmbeddedTrueTypeFonts = true;
        private bool m_bUseNewImagingEngine = true;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public XpsSaveOptions()
            : base()
        {
            // Assigned after the base constructor, so it replaces any format the base set.
            this.SaveFormat = Pdf.SaveFormat.Xps;
        }
        /// <summary>
        /// Converts accurately text pieces with alpha channel less 255.
        /// </summary>
        public bool SaveTransparentTexts { get { return m_bSaveTransparentTexts; } set { m_bSaveTransparentTexts = value; } }
        
        /// <summary>
        /// Gets or sets the size of the rendered batch.
        /// </summary>
        public int BatchSize { get { return m_nBatchSize; } set { m_nBatchSize = value; } }
        
        /// <summary>
        /// Gets or sets the name of the default font.
        /// </summary>
        public string DefaultFont{ get { return m_sDefaultFont; } set { m_sDefaultFont = value; } }
        
        /// <summary>
        /// Specifies, whether embedded TrueType fonts should be used in generated Xps. Default value is true.
        /// </summary>
        public bool UseEmbeddedTrueTypeFonts { get { return m_bUseEmbeddedTrueTypeFonts; } set { m_bUseEmbeddedTrueTypeFonts = value; } }

        /// <summary>
        /// Specifies, whether new imaging engine should be used in generated Xps.
        /// </summary>
        [Obsolete("UseNewImagingEngine is deprecated")]
        public bool UseNewImagingEngine { get { return m_bUseNewImagingEngine; } set { m_bUseNewImagingEngine = value; } }
    }
}
