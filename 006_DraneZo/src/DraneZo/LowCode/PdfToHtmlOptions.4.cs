using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for converting Pdf document to Html
    /// </summary>
    public sealed class PdfToHtmlOptions : PdfConverterOptions
    {
        /// <summary>
        /// Created once per instance and returned as is by GetHtmlOptions, so changes made to it
        /// after construction reach the conversion.
        /// </summary>
        private HtmlSaveOptions htmlSaveOptions;

        private SaveDataType outputDataType;

        /// <summary>
        /// Stream that receives the markup of the pages when saving into stream
        /// </summary>
        internal static Stream OutputStream = new MemoryStream();

        /// <summary>
        /// Creates options that save Html file with external resources
        /// </summary>
        public PdfToHtmlOptions()
        {
            htmlSaveOptions = new HtmlSaveOptions();
            // The default constructor keeps the library's HtmlSaveOptions defaults; only the two
            // embedded-resource types change them below.
            outputDataType = SaveDataType.FileWithExternalResources;
        }

        /// <summary>
        /// Creates options for the given type of output data
        /// </summary>
        /// <param name="outputDataType">Type of output data</param>
        public PdfToHtmlOptions(SaveDataType outputDataType)
        {
            htmlSaveOptions = new HtmlSaveOptions();
            this.outputDataType = outputDataType;

            // The file variant embeds parts and raster images into the markup but leaves the font
            // and markup-generation modes at their defaults.
            if (outputDataType == SaveDataType.FileWithEmbeddedResources)
            {
                htmlSaveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                htmlSaveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                return;
            }

            // Any other type, such as a file with external resources, keeps the defaults
            // untouched.
            if (outputDataType != SaveDataType.StreamWithEmbeddedResources)
                return;

            htmlSaveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
            htmlSaveOptions.FontSavingMode = HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF;
            htmlSaveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
            htmlSaveOptions.HtmlMarkupGenerationMode = HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml;
            // Routes each page's markup into the static OutputStream instead of separate files;
            // every instance writes into that same stream.
            htmlSaveOptions.CustomHtmlSavingStrategy = new HtmlSaveOptions.HtmlPageMarkupSavingStrategy(SavePageMarkup);
        }

        /// <summary>
        /// Called once per page; appends the page's markup bytes to OutputStream in the order the
        /// pages are saved.
        /// </summary>
        private static void SavePageMarkup(HtmlSaveOptions.HtmlPageMarkupSavingInfo pageInfo)
        {
            byte[] buffer = new byte[pageInfo.ContentStream.Length];
            pageInfo.ContentStream.Read(buffer, 0, buffer.Length);
            OutputStream.Write(buffer, 0, buffer.Length);
        }

        internal HtmlSaveOptions GetHtmlOptions()
        {
            return htmlSaveOptions;
        }

        /// <summary>
        /// Name of operation.
        /// </summary>
        public override string OperationName => Operations.OPERATION_PDF_TO_HTML;

        /// <summary>
        /// Type of output data
        /// </summary>
        public SaveDataType OutputDataType
        {
            get { return outputDataType; }
        }

        /// <summary>
        /// Type of output data
        /// </summary>
        public enum SaveDataType
        {
            /// <summary>
            /// Html file with external resources
            /// </summary>
            FileWithExternalResources,

            /// <summary>
            /// Html file with embedded resources
            /// </summary>
            FileWithEmbeddedResources,

            /// <summary>
            /// Html stream with embedded resources
            /// </summary>
            StreamWithEmbeddedResources,
        }
    }
}
