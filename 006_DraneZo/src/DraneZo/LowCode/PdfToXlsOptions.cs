namespace DraneZo.LowCode
{
    /// <summary>
    /// Settings for converting PDF to a spreadsheet. Both flags are off by default, and the output
    /// format defaults to XLSX.
    /// </summary>
    public sealed class PdfToXlsOptions : PdfConverterOptions
    {
        bool minimizeTheNumberOfWorksheets;
        bool insertBlankColumnAtFirst;
        ExcelFormat pdfFormat;

        /// <summary>
        /// Initializes a new instance of the PdfToXlsOptions class.
        /// </summary>
        public PdfToXlsOptions()
        {
            MinimizeTheNumberOfWorksheets = false;
            InsertBlankColumnAtFirst = false;
            this.Format = ExcelFormat.XLSX;
        }

        /// <summary>
        /// Gets the operation name.
        /// </summary>
        /// <value>
        /// The operation name.
        /// </value>
        public override string OperationName
        {
            get
            {
                return "ConvertPdfToExcel";
            }
        }

        /// <summary>
        /// Gets or sets the MinimizeTheNumberOfWorksheets flag.
        /// </summary>
        /// <value>
        /// The MinimizeTheNumberOfWorksheets property.
        /// </value>
        public bool MinimizeTheNumberOfWorksheets
        {
            get { return minimizeTheNumberOfWorksheets; }
            set { minimizeTheNumberOfWorksheets = value; }
        }

        /// <summary>
        /// Gets or sets the InsertBlankColumnAtFirst flag.
        /// </summary>
        /// <value>
        /// The InsertBlankColumnAtFirst property.
        /// </value>
        public bool InsertBlankColumnAtFirst
        {
            get { return insertBlankColumnAtFirst; }
            set { insertBlankColumnAtFirst = value; }
        }

        /// <summary>
        /// Gets or sets the Output File Format.
        /// </summary>
        /// <value>
        /// The Format property.
        /// </value>
        public ExcelFormat Format
        {
            get { return pdfFormat; }
            set { pdfFormat = value; }
        }

        /// <summary>
        /// The output format for the spreadsheet conversion. The constructor selects XLSX when
        /// nothing else is set.
        /// </summary>
        public enum ExcelFormat
        {
            XMLSpreadSheet2003,
            XLSX,
            CSV,
            XLSM,
            ODS
        }
    }
}
