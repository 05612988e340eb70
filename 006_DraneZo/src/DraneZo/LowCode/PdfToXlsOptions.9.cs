namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for the pdf to xls conversion operation
    /// </summary>
    public sealed class PdfToXlsOptions : PdfConverterOptions
    {
        /// <summary>
        /// Choose the xls format
        /// </summary>
        public enum ExcelFormat
        {
            /// <summary>
            /// 2003 export format
            /// </summary>
            XMLSpreadSheet2003,

            /// <summary>
            /// Xlsx EXPORT SCHEMA (.xlsx)
            /// </summary>
            XLSX,

            /// <summary>
            /// Store data in delimited format
            /// </summary>
            CSV,
            
            /// <summary>
            /// Macro-Enabled EXPORT SCHEMA (.xlsm)
            /// </summary>
            XLSM,
            
            /// <summary>
            /// OpenDocument Spreadsheet EXPORT SCHEMA (.ods)
            /// </summary>
            ODS
        }

        bool minimizeTheNumberOfWorksheets;
        bool insertBlankColumnAtFirst;
        /// <summary>
        /// Left alone, this enum field would hold XMLSpreadSheet2003, the member with value 0. That
        /// is why the constructor sets XLSX explicitly.
        /// </summary>
        ExcelFormat format;

        /// <summary>
        /// Instance constructor
        /// </summary>
        public PdfToXlsOptions()
            : base()
        {
            // Defaults are one sheet per page, no leading blank column and XLSX output. The
            // setters accept any value without checks.
            MinimizeTheNumberOfWorksheets = false;
            InsertBlankColumnAtFirst = false;
            Format = ExcelFormat.XLSX;
        }

        /// <summary>
        /// Represents output type of conversion operation
        /// </summary>
        public override string OperationName
        {
            get { return "Pdf to Xls conversion"; }
        }

        /// <summary>
        /// Minimize the number of worksheets.
        /// <para>If true then all PDF to be exported into a single XLS, otherwise every page PDF will be exported into a separate XLS sheet.</para>
        /// </summary>
        public bool MinimizeTheNumberOfWorksheets
        {
            get { return minimizeTheNumberOfWorksheets; }
            set { minimizeTheNumberOfWorksheets = value; }
        }

        /// <summary>
        /// If true then single blank column will be inserted in beginning for every row
        /// </summary>
        public bool InsertBlankColumnAtFirst
        {
            get { return insertBlankColumnAtFirst; }
            // Applies to every row of the output, not only the first one.
            set { insertBlankColumnAtFirst = value; }
        }

        /// <summary>
        /// Get or sets format of output document. See ExcelFormat enum for supported formats
        /// </summary>
        public ExcelFormat Format
        {
            get { return format; }
            set { format = value; }
        }
    }
}
