/*
 * Options for converting a PDF to a Word document that keep a public SaveFormat and ConversionMode
 * in step with an internal DocSaveOptions. The property setters and the two-argument constructor
 * go through SetFormat and SetMode. These store the public value and then write the matching
 * format or recognition mode into DocSaveOptions. GetDocSaveOptions hands that same object to the
 * converter, so later setter calls still affect it.
 */
#pragma warning disable 1591
namespace DraneZo.Plugins
{
    public sealed class PdfToDocOptions : PdfConverterOptions
    {
        private DocSaveOptions docSaveOptions;

        private SaveFormat saveFormat;

        private ConversionMode conversionMode;

        /// <summary>
        /// Sets the fields directly to Doc and TextBox without calling SetFormat or SetMode, so
        /// docSaveOptions keeps its own initial Format and Mode.
        /// </summary>
        public PdfToDocOptions()
        {
            this.docSaveOptions = new DocSaveOptions();
            this.saveFormat = SaveFormat.Doc;
            this.conversionMode = ConversionMode.TextBox;
        }

        public PdfToDocOptions(SaveFormat format, ConversionMode mode)
        {
            this.docSaveOptions = new DocSaveOptions();
            this.SetFormat(format);
            this.SetMode(mode);
        }

        internal DocSaveOptions GetDocSaveOptions()
        {
            return this.docSaveOptions;
        }

        public SaveFormat SaveFormat
        {
            get
            {
                return this.saveFormat;
            }

            set
            {
                this.SetFormat(value);
            }
        }

        public ConversionMode ConversionMode
        {
            get
            {
                return this.conversionMode;
            }

            set
            {
                this.SetMode(value);
            }
        }

        public override string OperationName
        {
            get
            {
                return "PdfToDoc";
            }
        }

        /// <summary>
        /// A value other than Doc or DocX is still stored in saveFormat but leaves
        /// docSaveOptions.Format unchanged.
        /// </summary>
        private void SetFormat(SaveFormat format)
        {
            this.saveFormat = format;
            switch (format)
            {
                case SaveFormat.Doc:
                    this.docSaveOptions.Format = DocSaveOptions.DocFormat.Doc;
                    break;
                case SaveFormat.DocX:
                    this.docSaveOptions.Format = DocSaveOptions.DocFormat.DocX;
                    break;
            }
        }

        /// <summary>
        /// Follows the same pattern as SetFormat: TextBox, Flow and EnhancedFlow map to the
        /// matching recognition mode, and any other value changes only conversionMode.
        /// </summary>
        private void SetMode(ConversionMode mode)
        {
            this.conversionMode = mode;
            switch (mode)
            {
                case ConversionMode.TextBox:
                    this.docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Textbox;
                    break;
                case ConversionMode.Flow:
                    this.docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Flow;
                    break;
                case ConversionMode.EnhancedFlow:
                    this.docSaveOptions.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow;
                    break;
            }
        }
    }
}
