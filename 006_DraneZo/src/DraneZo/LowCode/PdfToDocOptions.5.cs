using DraneZo.Conversion;

namespace DraneZo.LowCode
{

    /// <summary>
    /// Represents a PDF to DOC converter options. Customize options of conversion.
    /// </summary>
    public sealed class PdfToDocOptions : PdfConverterOptions
    {
        /// <summary>
        /// GetDocSaveOptions hands out this same object. Later changes through SaveFormat or
        /// ConversionMode therefore still reach it.
        /// </summary>
        DocSaveOptions docSaveOptions;
        SaveFormat _saveFormat;
        ConversionMode _conversionMode;
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfToDocOptions" /> class.
        /// Provided with default settings.
        /// </summary>
        public PdfToDocOptions()
        {
            docSaveOptions = new DocSaveOptions();
            _saveFormat = SaveFormat.Doc;
            _conversionMode = ConversionMode.TextBox;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfToDocOptions" /> class.
        /// Provided with specified options.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="mode"></param>
        public PdfToDocOptions(SaveFormat format, ConversionMode mode)
        {
            // The options object must exist before SetFormat and SetRecognitionMode run, because
            // both write into it.
            docSaveOptions = new DocSaveOptions();
            SetFormat(format);
            SetRecognitionMode(mode);
        }

        internal DocSaveOptions GetDocSaveOptions()
        {
            return docSaveOptions;
        }

        /// <summary>
        /// Gets or sets <see cref="SaveFormat" /> for output DOC/DOCX document format. Default is <see cref="SaveFormat.Doc"/>.
        /// </summary>
        public SaveFormat SaveFormat
        {
            get { return _saveFormat; }
            set { SetFormat(value); }
        }

        /// <summary>
        /// Gets or sets <see cref="DraneZo.LowCode.ConversionMode" />. Default is <see cref="ConversionMode.TextBox"/>.
        /// </summary>
        public ConversionMode ConversionMode
        {
            get { return _conversionMode; }
            set { SetRecognitionMode(value); }
        }

        /// <summary>
        /// The field is always updated. A value other than Doc or DocX leaves docSaveOptions.Format
        /// unchanged.
        /// </summary>
        private void SetFormat(SaveFormat saveFormat)
        {
            _saveFormat = saveFormat;

            switch (saveFormat)
            {
                case SaveFormat.Doc:
                    docSaveOptions.Format = DocSaveOptions.DocFormat.Doc;
                    break;

                case SaveFormat.DocX:
                    docSaveOptions.Format = DocSaveOptions.DocFormat.DocX;
                    break;

            }
        }

        /// <summary>
        /// The field is always updated. A mode not listed leaves docSaveOptions.Mode unchanged.
        /// </summary>
        private void SetRecognitionMode(ConversionMode conversionMode)
        {
            _conversionMode = conversionMode;

            switch (conversionMode)
            {
                case ConversionMode.TextBox:
                    docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Textbox;
                    break;

                case ConversionMode.Flow:
                    docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Flow;
                    break;

                case ConversionMode.EnhancedFlow:
                    docSaveOptions.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow;
                    break;
            }
        }

        #region PdfConverterOptions Members
        /// <summary>
        /// Gets name of processing operation.
        /// </summary>
        public override string OperationName => StringTable2.GetString2(-1500488424);
        #endregion
    }
}
