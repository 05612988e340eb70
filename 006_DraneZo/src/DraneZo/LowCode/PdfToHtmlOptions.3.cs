/*
 * Holds the settings for a PDF-to-HTML conversion: a save-options object set up for one of three
 * output modes, plus the operation name. The mode-taking constructor sets embedding, image, font
 * and markup options to match the chosen mode. For the stream mode it also installs a callback
 * that appends each page's markup to a static memory stream shared by every instance. The
 * parameterless constructor leaves the save options at their defaults and records the
 * external-resources mode. GetHtmlSaveOptions hands the configured object to the converter.
 */
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class PdfToHtmlOptions : PdfConverterOptions
    {
        public enum SaveDataType
        {
            FileWithExternalResources,
            FileWithEmbeddedResources,
            StreamWithEmbeddedResources
        }

        HtmlSaveOptions htmlSaveOptions;
        SaveDataType saveOutputDataType;

        public PdfToHtmlOptions()
        {
            htmlSaveOptions = new HtmlSaveOptions();
            saveOutputDataType = SaveDataType.FileWithExternalResources;
        }

        public PdfToHtmlOptions(SaveDataType outputDataType)
        {
            htmlSaveOptions = new HtmlSaveOptions();
            saveOutputDataType = outputDataType;
            // FileWithExternalResources reaches the default branch and returns, so its save
            // options stay at their defaults, as with the parameterless constructor.
            switch (outputDataType)
            {
                case SaveDataType.FileWithEmbeddedResources:
                    htmlSaveOptions.PartsEmbeddingMode = Pdf.HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                    htmlSaveOptions.RasterImagesSavingMode = Pdf.HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                    break;
                case SaveDataType.StreamWithEmbeddedResources:
                    htmlSaveOptions.RasterImagesSavingMode = Pdf.HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                    htmlSaveOptions.FontSavingMode = Pdf.HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF;
                    htmlSaveOptions.PartsEmbeddingMode = Pdf.HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                    htmlSaveOptions.HtmlMarkupGenerationMode = Pdf.HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml;
                    // The converter hands each page's markup to CopyStreamToMemoryStream, which
                    // gathers it in collectedHtmlStream.
                    htmlSaveOptions.CustomHtmlSavingStrategy = new Pdf.HtmlSaveOptions.HtmlPageMarkupSavingStrategy(CopyStreamToMemoryStream);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Because this field is static, every stream-mode instance appends to this one stream.
        /// </summary>
        internal static Stream collectedHtmlStream = new MemoryStream();

        static void CopyStreamToMemoryStream(HtmlSaveOptions.HtmlPageMarkupSavingInfo info)
        {
            // Sizes a buffer to the whole content stream, fills it, then appends it at the shared
            // stream's current position, so pages accumulate in the order they are delivered.
            byte[] bytes = new byte[info.ContentStream.Length];
            info.ContentStream.Read(bytes, 0, bytes.Length);
            collectedHtmlStream.Write(bytes, 0, bytes.Length);
        }

        internal Pdf.HtmlSaveOptions GetHtmlSaveOptions() { return this.htmlSaveOptions; }

        public override string OperationName
        {
            get { return "pdftohtml"; }
        }

        public SaveDataType OutputDataType
        {
            get { return this.saveOutputDataType; }
        }
    }
}
