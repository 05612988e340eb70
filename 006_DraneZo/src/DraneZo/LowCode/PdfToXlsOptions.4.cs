namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a class for converting PDF file to Xls.
    /// <remarks> 
    /// If you want to convert PDF to Xlsx, Xlsm or Ods, 
    /// you should add xlsx(Xlsm or Ods) plugin reference
    /// to your project.
    /// </remarks>
    /// </summary>
    public sealed class PdfToXlsOptions : PdfConverterOptions
    {
        /// <summary>
        /// The constructor sets this to XLSX, not to the enum's first member, XMLSpreadSheet2003.
        /// </summary>
        private ExcelFormat excelFormat;

        private bool minimizeTheNumberOfWorksheets;

        private bool insertBlankColumnAtFirst;

        /// <summary>
        /// Represents a class for converting PDF file to Xls.
        /// <remarks> 
        /// If you want to convert PDF to Xlsx, Xlsm or Ods, 
        /// you should add xlsx(Xlsm or Ods) plugin reference
        /// to your project.
        /// </remarks>
        /// </summary>
        public PdfToXlsOptions()
        {
            // Both flags start false, and per their own notes they only take effect for Xlsx and
            // Xlsm output.
            this.MinimizeTheNumberOfWorksheets = false;
            this.InsertBlankColumnAtFirst = false;
            // With the default XLSX format, the Xlsx plugin reference applies unless Format is
            // changed.
            this.Format = ExcelFormat.XLSX;
        }

        /// <summary>
        /// Name of operation.
        /// </summary>
        public override string OperationName => Operations.OPERATION_PDF_TO_XLS;

        /// <summary>
        /// This option is only available for Xlsx and Xlsm plugin.
        /// </summary>
        public bool MinimizeTheNumberOfWorksheets
        {
            // Accepted for any Format; the setter does not check whether the chosen format uses
            // it.
            get { return this.minimizeTheNumberOfWorksheets; }
            set { this.minimizeTheNumberOfWorksheets = value; }
        }

        /// <summary>
        /// This option is only available for Xlsx and Xlsm plugin.
        /// </summary>
        public bool InsertBlankColumnAtFirst
        {
            get { return this.insertBlankColumnAtFirst; }
            set { this.insertBlankColumnAtFirst = value; }
        }

        /// <summary>
        /// Format of export.
        /// </summary>
        public ExcelFormat Format
        {
            // No validation is done; any ExcelFormat value is stored as given.
            get { return this.excelFormat; }
            set { this.excelFormat = value; }
        }

        /// <summary>
        /// Format of export.
        /// </summary>
        public enum ExcelFormat
        {
            /// <summary>
            /// Represents a XML Spreadsheet 2003 format of import or export.
            /// </summary>
            XMLSpreadSheet2003,

            /// <summary>
            /// Represents a xlsx format of import or export.
            /// </summary>
            /// <remarks>Use Xlsx plugin.</remarks>
            XLSX,

            /// <summary>
            /// Represents a csv format of import or export.
            /// </summary>
            CSV,

            /// <summary>
            /// Represents a xlsm format of import or export.
            /// </summary>
            /// <remarks>Use Xlsm plugin.</remarks>
            XLSM,

            /// <summary>
            /// Represents a ods format of import or export.
            /// </summary>
            /// <remarks>Use Ods plugin.</remarks>
            ODS,
        }
    }
}
