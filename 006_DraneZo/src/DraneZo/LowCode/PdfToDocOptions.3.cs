/*
 * PDF-to-Word conversion settings that keep a DocSaveOptions object in step with the public
 * SaveFormat and ConversionMode properties. Each property setter stores the value and then writes
 * the matching enum into DocSaveOptions. The library reads that object through GetDocSaveOptions
 * when it saves.
 */
namespace DraneZo.LowCode
{
    public sealed class PdfToDocOptions : PdfConverterOptions
    {
        private DocSaveOptions _docSaveOptions;

        private SaveFormat _saveFormat;

        private ConversionMode _conversionMode;

        /// <summary>
        /// Defaults to Doc and TextBox, set directly on the fields without going through the
        /// setters.
        /// </summary>
        public PdfToDocOptions()
        {
            _docSaveOptions = new DocSaveOptions();
            _saveFormat = SaveFormat.Doc;
            _conversionMode = ConversionMode.TextBox;
        }

        /// <summary>
        /// Goes through the property setters so the new DocSaveOptions picks up the given format
        /// and mode.
        /// </summary>
        public PdfToDocOptions(SaveFormat format, ConversionMode mode)
        {
            _docSaveOptions = new DocSaveOptions();
            SaveFormat = format;
            ConversionMode = mode;
        }

        internal DocSaveOptions GetDocSaveOptions()
        {
            return _docSaveOptions;
        }

        public SaveFormat SaveFormat
        {
            get => _saveFormat;
            set => SetSaveFormat(value);
        }

        public ConversionMode ConversionMode
        {
            get => _conversionMode;
            set => SetConversionMode(value);
        }

        public override string OperationName => ResourceStrings.GetString("PdfToDoc");

        /// <summary>
        /// Doc and DocX are mapped onto DocSaveOptions; any other value is stored in the field but
        /// leaves DocSaveOptions.Format unchanged.
        /// </summary>
        private void SetSaveFormat(SaveFormat value)
        {
            _saveFormat = value;
            switch (value)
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
        /// TextBox, Flow and EnhancedFlow each map to the recognition mode of the same name; any
        /// other value is stored but leaves DocSaveOptions.Mode unchanged.
        /// </summary>
        private void SetConversionMode(ConversionMode value)
        {
            _conversionMode = value;
            switch (value)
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
