using GalnoRas.Editor.Formats;
using System;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Provides options for saving PdfDocument to
    /// different formats like word document, pdf, html etc
    /// </summary>
    public sealed class PdfSaveOptions : ISaveOptions
    {
        private bool enablePagination;

        private string password;

        private PdfCompliance complianceLevel;

        private FontEmbeddingOptions fontEmbedding;

        private bool optimizeMemoryUsage;

        /// <summary>
        ///  Initializes a new instance of the <see cref="PdfSaveOptions" /> class.
        /// </summary>
        public PdfSaveOptions()
        {
        }

        /// <summary>
        /// Gets or sets the page setup mode while saving the file. 
        /// </summary>
        /// <value>
        /// This property is ignored starting from the version 22.3 for documents with fixed format (XPS and PDF) 
        /// and will be completely removed in future releases.
        /// Now paginal mode is detected automatically.
        /// </value>
        [Obsolete("This property is ignored starting from the version 22.3 for documents with fixed format "
          + "(XPS and PDF) and will be completely removed in future releases. "
          + "Now paginal mode is detected automatically.")]
        public bool EnablePagination
        {
            get { return enablePagination; }
            set { enablePagination = value; }
        }

        /// <summary>
        /// Gets or sets the password to use for encrypting a document when save.
        /// </summary>
        /// <value>
        /// The password. Default value is null.
        /// </value>
        public string Password { get => this.password; set => this.password = value; }

        /// <summary>
        /// Gets or sets compilance level of output pdf documnet.
        /// </summary>
        /// <value>
        /// The compliance type.
        /// </value>
        public PdfCompliance Compliance { get => complianceLevel; set => complianceLevel = value; }

        /// <summary>
        /// Gets or sets font embedding options.
        /// </summary>
        /// <value>
        /// The font embedding options.
        /// </value>
        public FontEmbeddingOptions FontEmbedding { get => fontEmbedding; set => fontEmbedding = value; }

        /// <summary>
        /// Gets or sets a flag indicating whether to optimize memory usage when working with file. 
        /// Setting this flag prevents the complete document to be read entirely in memory but gradually read portion by portion (buffered). 
        /// However, please consider, that it has no effect for documents, involving pagination (e.g. Word).
        /// </summary>
        public bool OptimizeMemoryUsage
        {
            get { return optimizeMemoryUsage; }
            set { optimizeMemoryUsage = value; }
        }
    }
}
