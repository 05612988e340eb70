using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Options representing the pdf to html conversion operation.
    /// </summary>
    public sealed class PdfToHtmlOptions : PdfConverterOptions
    {
        /// <summary>
        /// Defines the output type of the conversion process.
        /// </summary>
        public enum SaveDataType
        {
            /// <summary>
            /// Output is a file with external resources (images, extracted fonts)
            /// </summary>
            FileWithExternalResources,
            /// <summary>
            /// Output is a file with embedded resources
            /// </summary>
            FileWithEmbeddedResources,
            /// <summary>
            /// Output is stream with embedded resources
            /// </summary>
            StreamWithEmbeddedResources
        }

        /// <summary>
        /// Created in every constructor, so GetHtmlSaveOptions never returns null. The same
        /// instance is always handed out, so changes made through it carry into later conversions.
        /// </summary>
        HtmlSaveOptions htmlOptions;

        SaveDataType _outputDataType;
        /// <summary>
        /// One stream shared by every instance and never replaced. Each markup chunk from the
        /// stream strategy below is appended to it in callback order.
        /// </summary>
        internal static Stream CustomMarkupStream = new MemoryStream();

        /// <summary>
        /// An instance of conversion options factory operation.
        /// </summary>
        public PdfToHtmlOptions()
        {
            htmlOptions = new HtmlSaveOptions();
            // This default leaves the save options untouched, so images and fonts are written as
            // separate files.
            _outputDataType = SaveDataType.FileWithExternalResources;
        }

        /// <summary>
        /// An instance of conversion operation factory operation.
        /// </summary>
        /// <param name="outputDataType">Output data type</param>
        public PdfToHtmlOptions(SaveDataType outputDataType)
        {
            htmlOptions = new HtmlSaveOptions();
            _outputDataType = outputDataType;

            // FileWithExternalResources has no case and keeps the save options at their defaults.
            switch (outputDataType)
            {
                case PdfToHtmlOptions.SaveDataType.FileWithEmbeddedResources:

                    htmlOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                    htmlOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;

                    break;
                case PdfToHtmlOptions.SaveDataType.StreamWithEmbeddedResources:

                    htmlOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                    htmlOptions.FontSavingMode = HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF;
                    htmlOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                    htmlOptions.HtmlMarkupGenerationMode = HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml;

                    // Copies each page's whole markup stream into CustomMarkupStream. The buffer
                    // is sized from the stream Length, so that stream must support Length.
                    htmlOptions.CustomHtmlSavingStrategy = (DraneZo.HtmlSaveOptions.HtmlPageMarkupSavingInfo htmlMarkup) =>
                    {
                        var buffer = new byte[htmlMarkup.ContentStream.Length];
                        htmlMarkup.ContentStream.Read(buffer, 0, buffer.Length);
                        CustomMarkupStream.Write(buffer, 0, buffer.Length);
                    };

                    break;
            }
        }

        internal HtmlSaveOptions GetHtmlSaveOptions()
        {
            return htmlOptions;
        }

        /// <summary>
        /// Represents output type of conversion operation
        /// </summary>
        public override string OperationName
        {
            get { return "Pdf to Html conversion"; }
        }

        /// <summary>
        /// Get output type of conversion operation
        /// </summary>
        public SaveDataType OutputDataType { get { return _outputDataType; } }
    }
}
