namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides the pdf to excel converting functionality.
    /// </summary>
    public sealed class PdfToXlsOptions : PdfConverterOptions
    {
        /// <summary>
        /// Initializes a new instance of PdfToXlsOptions class.
        /// </summary>
        public PdfToXlsOptions()
        {
            this.MinimizeTheNumberOfWorksheets = false;
            this.InsertBlankColumnAtFirst = false;
            // Set explicitly because the zero value of ExcelFormat is XMLSpreadSheet2003, so an
            // unset property would not be XLSX.
            this.Format = ExcelFormat.XLSX;
        }

        /// <summary>
        /// Gets the name of the option group.
        /// </summary>
        public override string OperationName => "pdftoExcel";

        /// <summary>
        /// <inheritdoc cref="ExcelSaveOptions.MinimizeTheNumberOfWorksheets"/></param>.
        /// </summary>
        public bool MinimizeTheNumberOfWorksheets { get; set; }

        /// <summary>
        /// <inheritdoc cref="ExcelSaveOptions.InsertBlankColumnAtFirst"/></param>.
        /// </summary>
        public bool InsertBlankColumnAtFirst { get; set; }

        /// <summary>
        /// <inheritdoc cref="ExcelSaveOptions.Format"/></param>.
        /// </summary>
        public ExcelFormat Format { get; set; }

        /// <summary>
        /// Specifies the file format of the excel document.
        /// </summary>
        public enum ExcelFormat
        {
            /// <summary>
            /// The 2003 XML formatted['eks-ekses'] file. Uses excel2003.
            /// </summary>
            XMLSpreadSheet2003,
            /// <summary>
            /// The Excel 2007 workbook format with extension['.xlsx'].
            /// </summary>
            XLSX,
            /// <summary>
            /// The Comma-separated value format.
            /// </summary>
            CSV,
            /// <summary>
            /// File with macros, extension .xlsm
            /// </summary>
            XLSM,
            /// <summary>
            /// The Open Document Format Spreadsheet.
            /// </summary>
            ODS
        }
    }

}
