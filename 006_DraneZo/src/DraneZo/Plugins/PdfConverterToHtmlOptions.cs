namespace DraneZo.Plugins
{
    using System.Collections.Generic;
    using System.IO;
    using DraneZo;
    using HtmlSaveOptions = DraneZo.HtmlSaveOptions;

    /// <summary>
    /// Wrapper class for DraneZo Plugin Options corresponding to converting PDF to HTML
    /// </summary>
    public sealed class PdfConverterToHtmlOptions : PdfConverterOptions
    {

        /// <summary>
        /// Output formats.
        /// </summary>
        public enum SaveDataType
        {
            /// <summary>
            /// The file with external resources.
            /// </summary>
            FileWithExternalResources,

            /// <summary>
            /// The file with embedded resources.
            /// </summary>
            FileWithEmbeddedResources,

            /// <summary>
            /// The stream with embedded resources.
            /// </summary>
            StreamWithEmbeddedResources
        }

        #region Private members

        /// <summary>
        /// Targets for the generated HTML pages.
        /// </summary>
        private List<IDataSource> _htmlPagesCollection;

        /// <summary>
        /// Native options.
        /// </summary>
        private HtmlSaveOptions _htmlSaveOptions;

        /// <summary>
        /// The output data save mode.
        /// </summary>
        private SaveDataType _outputDataType;

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public PdfConverterToHtmlOptions()
            : base()
        {
            // The default output is a file with external resources, and the native save options
            // are left at their defaults.
            this._htmlSaveOptions = new HtmlSaveOptions();
            this._outputDataType = SaveDataType.FileWithExternalResources;
        }

        /// <summary>
        /// Constructor to define the output resource structure.
        /// </summary>
        /// <param name="outputDataType">The type of output resource structure.</param>
        public PdfConverterToHtmlOptions(SaveDataType outputDataType)
        {
            this._htmlSaveOptions = new HtmlSaveOptions();
            this._outputDataType = outputDataType;
            // FileWithExternalResources needs no changes. Both embedded modes put all parts into
            // the HTML and draw raster images as the page background.
            switch (outputDataType)
            {
                case SaveDataType.FileWithEmbeddedResources:
                    this._htmlSaveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                    this._htmlSaveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                    break;
                case SaveDataType.StreamWithEmbeddedResources:
                    this._htmlSaveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                    this._htmlSaveOptions.FontSavingMode = HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF;
                    this._htmlSaveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                    this._htmlSaveOptions.HtmlMarkupGenerationMode = HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml;
                    // The stream mode sends each page's markup to CustomHTMLSavingStrategy instead
                    // of writing it to disk.
                    this._htmlSaveOptions.CustomHtmlSavingStrategy = new HtmlSaveOptions.HtmlPageMarkupSavingStrategy(CustomHTMLSavingStrategy);
                    break;
            }
        }

        /// <summary>
        /// Copies the page's markup into the shared static resultStream, so successive pages are
        /// appended one after another.
        /// </summary>
        private static void CustomHTMLSavingStrategy(HtmlSaveOptions.HtmlPageMarkupSavingInfo savingInfo)
        {
            var data = new byte[savingInfo.ContentStream.Length];
            // A single Read call is assumed to fill the whole buffer. A shorter read would leave
            // the tail of the buffer as zeros.
            savingInfo.ContentStream.Read(data, 0, data.Length);
            resultStream.Write(data, 0, data.Length);
        }

        #endregion

        /// <summary>
        /// One static stream is shared by every instance and conversion. The converter sets it,
        /// under a lock, before each save.
        /// </summary>
        internal static Stream resultStream = new MemoryStream();
        /// <summary>
        /// Gets current HtmlSaveOptions object.
        /// </summary>
        /// <returns>HtmlSaveOptions.</returns>
        internal HtmlSaveOptions GetHtmlSaveOptions()
        {
            return this._htmlSaveOptions;
        }

        #region Public properties
        /// <summary>
        /// Gets the operation name.
        /// </summary>
        public override string OperationName
        {
            get
            {
                return "PdfToHtml";
            }
        }

        /// <summary>
        /// Gets the output data save mode defined by constructor parameter.
        /// </summary>
        public SaveDataType OutputDataType
        {
            get
            {
                return this._outputDataType;
            }
        }

        #endregion
    }
}
