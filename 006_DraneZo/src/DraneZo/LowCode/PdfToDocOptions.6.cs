namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a Pdf to Doc or Docx convertion options.
    /// </summary>
    public sealed class PdfToDocOptions : PdfConverterOptions
    {
        private DocSaveOptions _docSaveOptions;
        private SaveFormat _saveFormat;
        private ConversionMode _conversionMode;

        /// <summary>
        /// Creates a new instance <see cref="PdfToDocOptions"/>.
        /// </summary>
        public PdfToDocOptions()
        {
            // The fields are set directly and bypass SetSaveFormat and SetConversionMode.
            // _docSaveOptions.Format and Mode therefore keep whatever a new DocSaveOptions starts
            // with.
            _docSaveOptions = new DocSaveOptions();
            _saveFormat = SaveFormat.Doc;
            _conversionMode = ConversionMode.TextBox;
        }

        /// <summary>
        /// Create new instance of <see cref="PdfToDocOptions"/>.
        /// </summary>
        /// <param name="format">
        /// Definition of format for resulting document.
        /// </param>
        /// <param name="mode">
        /// Definition of converting mode.
        /// </param>
        public PdfToDocOptions(SaveFormat format, ConversionMode mode)
        {
            // _docSaveOptions must exist before the property setters below run, because they write
            // into it.
            _docSaveOptions = new DocSaveOptions();
            SaveFormat = format;
            ConversionMode = mode;
        }

        /// <summary>
        /// Create object of DocSaveOptions from PdfToDocOptions.
        /// </summary>
        /// <returns>
        /// DocSaveOptions.
        /// </returns>
        internal DocSaveOptions GetDocSaveOptions() => _docSaveOptions;

        /// <summary>
        /// Doc format for resulting document.
        /// </summary>
        public SaveFormat SaveFormat { get => _saveFormat; set => SetSaveFormat(value); }

        /// <summary>
        /// Definition of converting mode.
        /// </summary>
        public ConversionMode ConversionMode { get => _conversionMode; set => SetConversionMode(value); }

        /// <inheritdoc />
        public override string OperationName => "Convert PDF to DOC/X";

        private void SetSaveFormat(SaveFormat saveFormat)
        {
            _saveFormat = saveFormat;

            // A value other than Doc or DocX updates _saveFormat but leaves _docSaveOptions.Format
            // unchanged, so the two can differ.
            switch (saveFormat)
            {
                case SaveFormat.Doc:
                    _docSaveOptions.Format = DocSaveOptions.DocFormat.Doc;
                    break;

                case SaveFormat.DocX:
                    _docSaveOptions.Format = DocSaveOptions.DocFormat.DocX;
                    break;
            }
        }

        private void SetConversionMode(ConversionMode conversionMode)
        {
            _conversionMode = conversionMode;

            // A mode outside these three updates _conversionMode but leaves _docSaveOptions.Mode
            // as it was.
            switch (conversionMode)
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
    }
}
