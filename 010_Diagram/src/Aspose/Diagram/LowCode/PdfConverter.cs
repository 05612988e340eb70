using Aspose.Diagram.Saving;

namespace Aspose.Diagram.LowCode

{
    /// <summary>
    /// Provides methods for converting diagram to PDF format.
    /// </summary>
    public class PdfConverter
    {
        /// <summary>
        /// Private constructor: the class only exposes static Process methods and is never
        /// instantiated.
        /// </summary>
        private PdfConverter()
        {
        }


        /// <summary>
        /// Converts Microsoft® Visio® diagram into the PDF format using default WordProcessing save options.
        /// </summary>
        /// <param name="templateFile">Name and path for loaded template diagram.</param>
        /// <param name="resultFile">Name and path for resulted WordProcessing diagram.</param>
        public static void Process(string templateFile, string resultFile)
        {
            LowCodeLoadOptions loadOptions = new LowCodeLoadOptions();
            loadOptions.InputFile = templateFile;

            LowCodeSaveOptions saveOptions = new LowCodeSaveOptions();
            // With a file target the extension must map to Pdf, otherwise Process throws.
            saveOptions.OutputFile = resultFile;

            Process(loadOptions, saveOptions);
        }


        /// <summary>
        /// Converts Microsoft® Visio® diagram and save as an WordProcessing in indicated format.
        /// </summary>
        /// <param name="loadOptions">Contains all the options required to load a diagram.</param>
        /// <param name="saveOptions">Contains all the options required to save a diagram.</param>
        /// <remarks>The "Process" method allows to convert any  Visio diagram file to any document format indicated in the "saveOptions.SaveFormat" property. 
        /// If this property was not set, the file is saved as PDF by default.</remarks>
        public static void Process(LowCodeLoadOptions loadOptions, LowCodeSaveOptions saveOptions)
        {
            Diagram diagram = loadOptions.CreateDiagram();
            // For a stream target the plain base options default to Pdf through StoredFormat.
            SaveFileFormat saveFormat = saveOptions.ResolveFormat(SaveFileFormat.Pdf);

            if (saveFormat != SaveFileFormat.Pdf)
            {
                LowCodeSaveOptions.ThrowUnsupportedFormat(@"For LowCodePdfSaveOptions the SaveFormat must have SaveFileFormat.Pdf value.");
            }


            // Detailed PdfSaveOptions are used only with the PDF options subclass and a non-null
            // PdfOptions; otherwise a plain Pdf save is done.
            if (saveOptions.GetSaveKind() == 1)
            {
                LowCodePdfSaveOptions pdfOptions = (LowCodePdfSaveOptions)saveOptions;

                if (pdfOptions.PdfOptions != null)
                {
                    saveOptions.SaveDiagram(diagram, (SaveOptions)pdfOptions.PdfOptions);
                    return;
                }
            }

            saveOptions.SaveDiagram(diagram, SaveFileFormat.Pdf);
        }
    }
}
