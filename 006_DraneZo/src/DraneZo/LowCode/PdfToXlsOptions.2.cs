namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides options for converting PDF to XLS.
    /// </summary>
    public sealed class PdfToXlsOptions : PdfConverterOptions
    {
        private bool _minimizeNumberOfWorksheets;
        private bool _insertBlankColumnAtFirst;
        /// <summary>
        /// If left unset this would read XMLSpreadSheet2003, the zero value, which is why the
        /// constructor sets XLSX.
        /// </summary>
        private ExcelFormat _excelFormat;

        /// <exclude />
        public PdfToXlsOptions()
        {
            // Defaults: worksheets are not minimized, no blank leading column is added, and the
            // output is XLSX.
            MinimizeTheNumberOfWorksheets = false;
            InsertBlankColumnAtFirst = false;
            // The enum values are numbered explicitly, so reordering members does not change what
            // each stored number means.
            Format = ExcelFormat.XLSX;
        }

        /// <exclude />
        public override string OperationName
        { get { return "pdfToXls"; } }

        /// <summary>
        /// Gets or sets a value indicating whether to minimize the number of resulting worksheets.
        /// </summary>
        public bool MinimizeTheNumberOfWorksheets
        {
            get { return _minimizeNumberOfWorksheets; }
            set { _minimizeNumberOfWorksheets = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to insert a blank column at the beginning of each worksheet.
        /// </summary>
        public bool InsertBlankColumnAtFirst
        {
            get { return _insertBlankColumnAtFirst; }
            set { _insertBlankColumnAtFirst = value; }
        }

        /// <summary>
        /// Gets or sets the format of the output Excel file. Default value is <see cref="ExcelFormat.XLSX"/>.
        /// </summary>
        public ExcelFormat Format
        {
            get => _excelFormat;
            set => _excelFormat = value;
        }

        /// <summary>
        /// Describes supported formats of Excel file.
        /// </summary>
        public enum ExcelFormat
        {
            /// <summary>
            /// A spreadsheet as a single XML document that can be opened or saved by using the Excel 2003.
            /// </summary>
            XMLSpreadSheet2003 = 0,
            /// <summary>
            /// Excel XLSX file format
            /// </summary>
            XLSX = 1,
            /// <summary>
            /// CommaSeparatedValues : A plain text in .csv format.
            /// </summary>
            CSV = 2,
            /// <summary>
            /// A .xlsm file format.
            /// </summary>
            XLSM = 3,
            /// <summary>
            /// A .ods file format.
            /// </summary>
            ODS = 4
        }
    }
}
