using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Conversion settings for PDF to HTML. The chosen SaveDataType decides which HtmlSaveOptions
    /// switches are set in the constructor.
    /// </summary>
    public sealed class PdfToHtmlOptions : PdfConverterOptions
    {
        private HtmlSaveOptions options;
        private SaveDataType outputDataType;
        /// <summary>
        /// Initializes a new instance of the PdfToHtmlOptions class.
        /// </summary>
        public PdfToHtmlOptions()
        {
            this.options = new HtmlSaveOptions();
            // The default constructor keeps HtmlSaveOptions at its own defaults and only records
            // external resources as the output type.
            outputDataType = SaveDataType.FileWithExternalResources;
        }

        /// <summary>
        /// Initializes a new instance of the PdfToHtmlOptions class.
        /// </summary>
        /// <param name="outputDataType">Type of the output data.</param>
        public PdfToHtmlOptions(SaveDataType outputDataType)
        {
            this.options = new HtmlSaveOptions();
            this.outputDataType = outputDataType;
            // FileWithExternalResources gets no changes here, so the library defaults decide where
            // images and fonts go.
            if (outputDataType == SaveDataType.FileWithEmbeddedResources)
            {
                options.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                options.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
            }
            else if (outputDataType == SaveDataType.StreamWithEmbeddedResources)
            {
                options.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                options.FontSavingMode = HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF;
                options.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                options.HtmlMarkupGenerationMode = HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml;
                // Stream mode sends each page's markup to SaveContentIntoStream, so everything has
                // to be embedded in the HTML first. Otherwise parts would be written beside a file
                // that does not exist.
                options.CustomHtmlSavingStrategy = SaveContentIntoStream;
            }
        }

        /// <summary>
        /// This static buffer is shared by every instance and every conversion. The Html plugin
        /// sets it, under a lock, before each save.
        /// </summary>
        internal static Stream collectedOutput = new MemoryStream();

        /// <summary>
        /// Saves the content into stream.
        /// </summary>
        /// <param name="saveInfo">The save information.</param>
        private static void SaveContentIntoStream(HtmlSaveOptions.HtmlPageMarkupSavingInfo saveInfo)
        {
            // The length is read before the copy, so ContentStream must be seekable. The single
            // Read call assumes it fills the whole buffer.
            var data = new byte[saveInfo.ContentStream.Length];
            saveInfo.ContentStream.Read(data, 0, data.Length);
            collectedOutput.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Returns the live object rather than a copy, so any changes the caller makes apply to the
        /// next save.
        /// </summary>
        internal HtmlSaveOptions GetHtmlOptions()
        {
            return options;
        }

        /// <summary>
        /// Gets the operation name.
        /// </summary>
        /// <value>
        /// The operation name.
        /// </value>
        public override string OperationName
        {
            get
            {
                return "ConvertPdfToHtml";
            }
        }

        /// <summary>
        /// Gets the type of the output data.
        /// </summary>
        /// <value>
        /// The type of the output data.
        /// </value>
        public SaveDataType OutputDataType
        {
            get
            {
                return outputDataType;
            }
        }
        public enum SaveDataType
        {
            FileWithExternalResources,

            FileWithEmbeddedResources,

            StreamWithEmbeddedResources
        }
    }
}
