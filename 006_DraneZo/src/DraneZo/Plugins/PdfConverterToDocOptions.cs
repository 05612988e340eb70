namespace DraneZo.Plugins
{
    /// <summary>
    /// Wrapper class for DraneZo Plugin Options corresponding to converting PDF to Doc or DocX
    /// </summary>
    public sealed class PdfConverterToDocOptions : PdfConverterOptions
    {
        /// <summary>
        /// The public format and mode are mirrored into this native DocSaveOptions object, which
        /// the converter passes to Save unchanged.
        /// </summary>
        private DocSaveOptions _docSaveOptions;
        private SaveFormat _format;
        private ConversionMode _mode;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfConverterToDocOptions"/> class.
        /// </summary>
        public PdfConverterToDocOptions()
        {
            // The defaults are Doc in TextBox mode. The parameterless constructor does not call
            // SetFormat or SetMode, so the native options are left at their own defaults.
            _docSaveOptions = new DocSaveOptions();
            this._format = SaveFormat.Doc;
            this._mode = ConversionMode.TextBox;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfConverterToDocOptions" /> class.
        /// </summary>
        /// <param name="format">Output document format.</param>
        /// <param name="mode">Conversion Mode.</param>
        public PdfConverterToDocOptions(SaveFormat format, ConversionMode mode)
        {
            this._docSaveOptions = new DocSaveOptions();
            this.SetFormat(format);
            this.SetMode(mode);
        }

        /// <summary>
        /// Gets current DocSaveOptions object.
        /// </summary>
        /// <returns>DocSaveOptions.</returns>
        internal DocSaveOptions GetDocSaveOptions()
        {
            return this._docSaveOptions;
        }
        
        /// <summary>
        /// Gets or sets the output document format.
        /// </summary>
        /// <value>
        /// The format.
        /// </value>
        public SaveFormat SaveFormat
        {
            get
            {
                return this._format;
            }

            set
            {
                this.SetFormat(value);
            }
        }

        /// <summary>
        /// Gets or sets the conversion mode.
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        public ConversionMode ConversionMode
        {
            get
            {
                return this._mode;
            }

            set
            {
                this.SetMode(value);
            }
        }

        /// <summary>
        /// Gets the operation name.
        /// </summary>
        public override string OperationName
        {
            get
            {
                return "PdfToDoc";
            }
        }

        /// <summary>
        /// Set format.
        /// </summary>
        /// <param name="format">The format.</param>
        private void SetFormat(SaveFormat format)
        {
            this._format = format;
            // Only Doc and DocX update the native format. Any other SaveFormat is stored here but
            // leaves the previous native format in place.
            switch (format)
            {
                case SaveFormat.Doc:
                    this._docSaveOptions.Format = DocSaveOptions.DocFormat.Doc;
                    break;
                case SaveFormat.DocX:
                    this._docSaveOptions.Format = DocSaveOptions.DocFormat.DocX;
                    break;
            }
        }

        /// <summary>
        /// Set mode.
        /// </summary>
        /// <param name="mode">The mode.</param>
        private void SetMode(ConversionMode mode)
        {
            this._mode = mode;
            // Each conversion mode maps one-to-one onto a native recognition mode, and unlisted
            // values leave the native mode unchanged.
            switch (mode)
            {
                case ConversionMode.TextBox:
                    this._docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Textbox;
                    break;
                case ConversionMode.Flow:
                    this._docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Flow;
                    break;
                case ConversionMode.EnhancedFlow:
                    this._docSaveOptions.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow;
                    break;
            }
        }
    }
}
