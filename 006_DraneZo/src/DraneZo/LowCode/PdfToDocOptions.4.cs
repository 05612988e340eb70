namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides available properties for conversion of Pdf to Doc/DocX formats.
    /// </summary>
    public sealed class PdfToDocOptions : PdfConverterOptions
    {
        private DocSaveOptions _docSaveOptions;
        private SaveFormat _format;
        private ConversionMode _mode;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfToDocOptions"/> class.
        /// </summary>
        public PdfToDocOptions()
        {
            _docSaveOptions = new DocSaveOptions();
            // These fields are set directly, not through SetFormat or SetMode, so _docSaveOptions
            // keeps its own initial Format and Mode here.
            _format = SaveFormat.Doc;
            _mode = ConversionMode.TextBox;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfToDocOptions"/> class.
        /// </summary>
        /// <param name="format">Format of resulting file.</param>
        /// <param name="mode">Conversion mode.</param>
        public PdfToDocOptions(SaveFormat format, ConversionMode mode)
        {
            _docSaveOptions = new DocSaveOptions();
            // Going through the setters keeps the stored values and _docSaveOptions in step.
            SetFormat(format);
            SetMode(mode);
        }

        /// <summary>
        /// Gets a DocSaveOptions.
        /// </summary>
        /// <returns>DocSaveOptions</returns>
        internal DocSaveOptions GetDocSaveOptions()
        {
            // Returns the live instance, so later changes to SaveFormat or ConversionMode also
            // show in it.
            return _docSaveOptions;
        }

        /// <summary>
        /// Gets or sets the format of export file.
        /// </summary>
        /// <value>The format of export file.</value>
        public SaveFormat SaveFormat
        {
            get { return _format; }
            set { SetFormat(value); }
        }

        private void SetFormat(SaveFormat format)
        {
            _format = format;
            // A value other than Doc or DocX is stored in _format but leaves
            // _docSaveOptions.Format unchanged.
            switch (format)
            {
                case SaveFormat.Doc:
                    _docSaveOptions.Format = DocSaveOptions.DocFormat.Doc;
                    break;
                case SaveFormat.DocX:
                    _docSaveOptions.Format = DocSaveOptions.DocFormat.DocX;
                    break;
            }
        }

        /// <summary>
        /// Gets or sets Conversion mode.
        /// </summary>
        public ConversionMode ConversionMode
        {
            get { return _mode; }
            set { SetMode(value); }
        }

        private void SetMode(ConversionMode format)
        {
            _mode = format;
            // A mode not listed is stored in _mode but leaves _docSaveOptions.Mode unchanged.
            switch (format)
            {
                case ConversionMode.TextBox:
                    _docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Textbox;
                    break;
                case ConversionMode.Flow:
                    _docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Flow;
                    break;
                case ConversionMode.EnhancedFlow:
                    _docSaveOptions.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow;
                    break;
            }
        }

        /// <summary>
        /// Gets the name of the operation.
        /// </summary>
        /// <value>The name of the operation.</value>
        public override string OperationName { get { return ExceptionMessages.PdfToDoc; } }
    }
}
