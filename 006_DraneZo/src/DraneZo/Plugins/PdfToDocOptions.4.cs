/*
 * Configures conversion of a PDF to Word formats by mirroring the public SaveFormat and
 * ConversionMode values into a DocSaveOptions instance, which is exposed internally through
 * GetDocSaveOptions. Setting either property goes through a private setter, so the field and the
 * matching DocSaveOptions value change together.
 */
namespace DraneZo.Plugins
{
    public sealed class PdfToDocOptions : PdfConverterOptions
    {
        #region Constructors

        public PdfToDocOptions()
        {
            // This constructor assigns the two fields directly instead of calling the setters, so
            // at this point the DocSaveOptions object keeps its own initial Format and Mode.
            _documentSaveOptions = new DocSaveOptions();

            _saveFormat = SaveFormat.Doc;
            _conversionMode = ConversionMode.TextBox;
        }

        public PdfToDocOptions(SaveFormat format, ConversionMode mode)
        {
            _documentSaveOptions = new DocSaveOptions();

            SetSaveFormat(format);
            SetConversionMode(mode);
        }

        #endregion

        #region Fields

        private DocSaveOptions _documentSaveOptions;

        private SaveFormat _saveFormat;
        private ConversionMode _conversionMode;

        #endregion

        /// <summary>
        /// Returns the same instance each time, so property changes made after this call still
        /// reach the object the caller holds.
        /// </summary>
        internal DocSaveOptions GetDocSaveOptions()
        {
            return _documentSaveOptions;
        }

        #region Properties

        public SaveFormat SaveFormat 
        {
            get { return _saveFormat; }
            set { SetSaveFormat(value); }
        }

        public ConversionMode ConversionMode
        {
            get { return _conversionMode; }
            set { SetConversionMode(value); }
        }
        public override string OperationName
        {
            get
            {
                return "ToDoc";
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A format other than Doc or DocX updates _saveFormat but leaves the DocSaveOptions format
        /// as it was.
        /// </summary>
        private void SetSaveFormat(SaveFormat format)
        {
            _saveFormat = format;

            switch (format)
            {
                case SaveFormat.Doc: _documentSaveOptions.Format = DocSaveOptions.DocFormat.Doc; break;
                case SaveFormat.DocX: _documentSaveOptions.Format = DocSaveOptions.DocFormat.DocX; break;
            }
        }

        /// <summary>
        /// Likewise, a mode outside the three listed cases is stored but does not change
        /// DocSaveOptions.Mode.
        /// </summary>
        private void SetConversionMode(ConversionMode mode)
        {
            _conversionMode = mode;

            switch (mode)
            {
                case ConversionMode.TextBox: _documentSaveOptions.Mode = DocSaveOptions.RecognitionMode.Textbox; break;
                case ConversionMode.Flow: _documentSaveOptions.Mode = DocSaveOptions.RecognitionMode.Flow; break;
                case ConversionMode.EnhancedFlow: _documentSaveOptions.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow; break;
            }
        }
        #endregion
    }
}
