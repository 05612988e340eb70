/*
 * Options for PDF to Word conversion. The public SaveFormat and ConversionMode values are kept in
 * step with an internal DocSaveOptions object, which each setter updates as it stores the new
 * value.
 */
namespace DraneZo.LowCode
{
    /// <summary>
    /// Options of PDF to DOC converting. See <seealso cref="PdfToDocConverter"/> and <see cref="DocSaveOptions"/>.
    /// </summary>
    public sealed class PdfToDocOptions: PdfConverterOptions
    {
        private DocSaveOptions _docSaveOptions;
        private SaveFormat _converterFormatDoc;
        private ConversionMode _converterModeDoc;

        /// <summary>
        /// The fields are assigned directly, without the setters, so DocSaveOptions keeps its own
        /// default format and mode here.
        /// </summary>
        public PdfToDocOptions()
        {
            _docSaveOptions = new DocSaveOptions();
            _converterFormatDoc = SaveFormat.Doc;
            _converterModeDoc = ConversionMode.TextBox;
        }
        /// <summary>
        /// This constructor goes through the property setters, so the chosen format and mode are
        /// carried into DocSaveOptions.
        /// </summary>
        public PdfToDocOptions(SaveFormat format, ConversionMode mode)
        {
            _docSaveOptions = new DocSaveOptions();
            SaveFormat = format;
            ConversionMode = mode;
        }

        /// <summary>
        /// Returns the same instance that the setters change, not a copy.
        /// </summary>
        internal DocSaveOptions GetDocSaveOptions()
        {
            return _docSaveOptions;
        }

        public SaveFormat SaveFormat {
            get => _converterFormatDoc;
            // Only Doc and DocX are mapped. Any other value is stored and returned by the getter,
            // but it leaves the DocSaveOptions format as it was.
            set
            {
                _converterFormatDoc = value;
                switch (value)
                {
                    case SaveFormat.Doc: _docSaveOptions.Format = DocSaveOptions.DocFormat.Doc; break;
                    case SaveFormat.DocX: _docSaveOptions.Format = DocSaveOptions.DocFormat.DocX; break;
                }
            }
        }

        public ConversionMode ConversionMode
        {
            get => _converterModeDoc;
            // A value outside TextBox, Flow and EnhancedFlow is stored but leaves the
            // DocSaveOptions mode unchanged.
            set
            {
                _converterModeDoc = value;
                switch (value)
                {
                    case ConversionMode.TextBox: _docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Textbox; break;
                    case ConversionMode.Flow: _docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Flow; break;
                    case ConversionMode.EnhancedFlow: _docSaveOptions.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow; break;
                }
            }
        }

        public override string OperationName => "PdfToDoc";
    }
}
