/*
 * Holds the settings for converting a PDF to a Word document. The public SaveFormat and
 * ConversionMode properties keep their own value and also mirror it into a DocSaveOptions object
 * that the converter gets through GetDocSaveOptions.
 */
namespace DraneZo.Plugins
{
    /// <summary>
    /// PDF to DOCX/DOC/RTF/TXT converter options.
    /// </summary>
    public sealed class PdfToDocOptions : PdfConverterOptions
    {
        #region Constructors

        /// <summary>
        /// Initializes PDF to DOCX/DOC converter options.
        /// </summary>
        public PdfToDocOptions()
        {
            // The backing fields are assigned directly here, bypassing the setters, so the
            // DocSaveOptions keeps the Format and Mode from its own constructor.
            _saveOptions = new DocSaveOptions();
            _saveFormat = SaveFormat.Doc;
            _mode = ConversionMode.TextBox;
        }

        /// <summary>
        /// Initializes PDF to DOCX/DOC converter options.
        /// </summary>
        /// <param name="format">Result document format.</param>
        /// <param name="mode">Recognition mode.</param>
        public PdfToDocOptions(SaveFormat format, ConversionMode mode)
        {
            _saveOptions = new DocSaveOptions();
            // These assignments go through the setters, so the format and mode are both recorded
            // and copied into _saveOptions.
            SaveFormat = format;
            ConversionMode = mode;
        }
        #endregion

        #region Methods
        internal DocSaveOptions GetDocSaveOptions()
        {
            return _saveOptions;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets result document save format.
        /// </summary>
        public SaveFormat SaveFormat
        {
            get => _saveFormat;
            set
            {
                _saveFormat = value;
                // Only Doc and DocX map to a DocFormat, so any other SaveFormat value is stored
                // but leaves _saveOptions.Format as it was.
                switch (value)
                {
                    case Plugins.SaveFormat.Doc:
                    {
                        _saveOptions.Format = DocSaveOptions.DocFormat.Doc;
                        break;
                    }

                    case Plugins.SaveFormat.DocX:
                    {
                        _saveOptions.Format = DocSaveOptions.DocFormat.DocX;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets conversion mode.
        /// </summary>
        public ConversionMode ConversionMode
        {
            get => _mode;
            set
            {
                _mode = value;
                // The three ConversionMode values map one-to-one onto RecognitionMode, and any
                // other value leaves _saveOptions.Mode unchanged.
                switch (value)
                {
                    case Plugins.ConversionMode.TextBox:
                    {
                        _saveOptions.Mode = DocSaveOptions.RecognitionMode.Textbox;
                        break;
                    }

                    case Plugins.ConversionMode.Flow:
                    {
                        _saveOptions.Mode = DocSaveOptions.RecognitionMode.Flow;
                        break;
                    }

                    case Plugins.ConversionMode.EnhancedFlow:
                    {
                        _saveOptions.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow;
                        break;
                    }
                }
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// Created once in each constructor and then changed only through the property setters, so
        /// GetDocSaveOptions always returns this same instance.
        /// </summary>
        private DocSaveOptions _saveOptions;
        private SaveFormat _saveFormat;
        private ConversionMode _mode;

        #endregion

        #region Overridings
        /// <summary>
        /// Gets current operation name.
        /// </summary>
        public override string OperationName => "DraneZoToWord";
        #endregion
    }
}
