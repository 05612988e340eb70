using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for PDF to HTML conversion.
    /// </summary>
    public sealed class PdfToHtmlOptions : PdfConverterOptions
    {
        /// <summary>Contains HTML save options.</summary>
        private HtmlSaveOptions _htmlOptions;

        /// <summary>Contains output mode.</summary>
        private SaveDataType _saveDataType;

        /// <summary>
        /// Create instance of PdfToHtmlOptions with external resources.
        /// </summary>
        public PdfToHtmlOptions()
        {
            // This constructor leaves every HtmlSaveOptions setting at the library default and
            // records only the external-resources mode.
            _htmlOptions = new HtmlSaveOptions();
            _saveDataType = SaveDataType.FileWithExternalResources;
        }

        /// <summary>
        /// Create instance of PdfToHtmlOptions with the given output mode.
        /// </summary>
        /// <param name="outputDataType">Output mode.</param>
        public PdfToHtmlOptions(SaveDataType outputDataType)
        {
            _htmlOptions = new HtmlSaveOptions();
            _saveDataType = outputDataType;
            // FileWithExternalResources has no case here, so it keeps the default options, the
            // same as the parameterless constructor.
            switch (outputDataType)
            {
                case SaveDataType.FileWithEmbeddedResources:
                    _htmlOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                    _htmlOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                    break;
                case SaveDataType.StreamWithEmbeddedResources:
                    _htmlOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                    _htmlOptions.FontSavingMode = HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF;
                    _htmlOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                    _htmlOptions.HtmlMarkupGenerationMode = HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml;
                    // In stream mode the markup is not written to a file. Each page's markup is
                    // passed to SaveHtmlMarkup, which appends it to htmlOutputStream.
                    _htmlOptions.CustomHtmlSavingStrategy = new HtmlSaveOptions.HtmlPageMarkupSavingStrategy(SaveHtmlMarkup);
                    break;
            }
        }

        /// <summary>Stream that receives the HTML markup.</summary>
        internal static Stream htmlOutputStream = new MemoryStream();

        /// <summary>
        /// Copies the saved HTML markup to the output stream.
        /// </summary>
        /// <param name="markupInfo">Saved markup info.</param>
        private static void SaveHtmlMarkup(HtmlSaveOptions.HtmlPageMarkupSavingInfo markupInfo)
        {
            // htmlOutputStream is static, so every instance in stream mode appends to the same
            // stream. The buffer spans the whole content stream, so each page's markup is held in
            // memory at once.
            byte[] buffer = new byte[markupInfo.ContentStream.Length];
            markupInfo.ContentStream.Read(buffer, 0, buffer.Length);
            htmlOutputStream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Get default `HtmlSaveOptions`.
        /// </summary>
        /// <returns>Default `HtmlSaveOptions` instance.</returns>
        internal HtmlSaveOptions GetHtmlSaveOptions()
        {
            // This returns the stored instance, not a copy. Changes made through it carry over to
            // every later use of these options.
            return _htmlOptions;
        }

        /// <summary>
        /// Gets the type of output data; <see cref="SaveDataType">SaveDataType</see>.
        /// </summary>
        /// <value>Save output mode.</value>
        public SaveDataType OutputDataType { get { return _saveDataType; } }

        /// <inheritdoc />
        public override string OperationName => CreateOperationResult.ConvertPDfToHTML;

        /// <summary>
        /// Defines output modes of HTML conversion.
        /// </summary>
        public enum SaveDataType
        {
            /// <summary>
            /// HTML file with external resources.
            /// </summary>
            FileWithExternalResources = 0,
            /// <summary>
            /// HTML file with embedded resources.
            /// </summary>
            FileWithEmbeddedResources = 1,
            /// <summary>
            /// HTML stream with embedded resources.
            /// </summary>
            StreamWithEmbeddedResources = 2
        }
    }
}
