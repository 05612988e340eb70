using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides structured options for converting a PDF to HTML.
    /// </summary>
    public sealed class PdfToHtmlOptions : PdfConverterOptions
    {
        /// <summary>
        /// Created in the constructor and handed out by reference through GetHtmlSaveOptions, so
        /// every caller shares this one settings object.
        /// </summary>
        private HtmlSaveOptions _htmlSaveOptions;
        private SaveDataType _saveDataType;

        /// <exclude />
        public PdfToHtmlOptions()
        {
            _htmlSaveOptions = new HtmlSaveOptions();
            // With no data type given, the HTML save settings keep their defaults.
            _saveDataType = SaveDataType.FileWithExternalResources;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfToHtmlOptions"/> class.
        /// </summary>
        /// <param name="outputDataType">Defines the result: a single HTML file with embedded resources or a stream with embedded resources.</param>
        public PdfToHtmlOptions(SaveDataType outputDataType)
        {
            _htmlSaveOptions = new HtmlSaveOptions();
            _saveDataType = outputDataType;

            // FileWithExternalResources leaves the settings untouched; only the two embedded modes
            // change them.
            if (outputDataType == SaveDataType.FileWithEmbeddedResources)
            {
                _htmlSaveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                _htmlSaveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
            }

            if (outputDataType == SaveDataType.StreamWithEmbeddedResources)
            {
                _htmlSaveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                _htmlSaveOptions.FontSavingMode = HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF;
                _htmlSaveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                _htmlSaveOptions.HtmlMarkupGenerationMode = HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml;
                // In stream mode, each page's markup goes to the callback below instead of to
                // files.
                _htmlSaveOptions.CustomHtmlSavingStrategy = new HtmlSaveOptions.HtmlPageMarkupSavingStrategy(CreateDefaultCustomHtmlSavingStrategy);
            }
        }

        /// <summary>
        /// Static, so every instance and every conversion in the process writes into this one
        /// stream.
        /// </summary>
        internal static Stream PageOutputStream = new MemoryStream();

        private static void CreateDefaultCustomHtmlSavingStrategy(HtmlSaveOptions.HtmlPageMarkupSavingInfo e)
        {
            // Copies the page markup as one block and appends it to PageOutputStream, so pages
            // build up in the order the callback is called.
            var streamReader = new byte[e.ContentStream.Length];
            e.ContentStream.Read(streamReader, 0, streamReader.Length);
            PageOutputStream.Write(streamReader, 0, streamReader.Length);
        }

        internal HtmlSaveOptions GetHtmlSaveOptions()
        {
            return _htmlSaveOptions;
        }

        /// <exclude />
        public override string OperationName
        {
            get { return "pdfToHtml"; }
        }

        /// <summary>
        /// Gets the type of saved .
        /// </summary>
        public SaveDataType OutputDataType
        {
            get { return _saveDataType; }
        }

        /// <summary>
        /// Determines how to save PDF file to HTML.
        /// </summary>
        public enum SaveDataType
        {
            /// <summary>
            /// The output HTML file is saved with SVG images, and a folder with resources for an HTML file.
            /// </summary>
            FileWithExternalResources = 0,

            /// <summary>
            /// The output HTML file is created with embedded resources.
            /// </summary>
            FileWithEmbeddedResources = 1,

            /// <summary>
            /// The output HTML is saved as a stream with embedded resources.
            /// </summary>
            StreamWithEmbeddedResources = 2,
        }
    }
}
