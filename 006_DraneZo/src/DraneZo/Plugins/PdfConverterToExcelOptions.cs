namespace DraneZo.Plugins
{
    using DraneZo;

    /// <summary>
    /// Wrapper class for DraneZo Plugin Options corresponding to converting PDF to Excel
    /// </summary>
    public sealed class PdfConverterToExcelOptions : PdfConverterOptions
    {
        /// <summary>
        /// Excel format enumeration.
        /// </summary>
        public enum ExcelFormat
        {
            /// <summary>
            /// The XML Spreadsheet 2003.
            /// </summary>
            XMLSpreadSheet2003,

            /// <summary>
            /// The XLSX.
            /// </summary>
            XLSX,

            /// <summary>
            /// The CSV.
            /// </summary>
            CSV,

            /// <summary>
            /// The xlsm.
            /// </summary>
            XLSM,

            /// <summary>
            /// The ODS.
            /// </summary>
            ODS
        }

        #region Private members

        /// <summary>
        /// Should insert blank column at first?
        /// </summary>
        private bool _insertBlankColumnAtFirst;

        /// <summary>
        /// Should minimize number of worksheets?
        /// </summary>
        private bool _minimizeNumberOfWorksheets;

        /// <summary>
        /// Output Excel format
        /// </summary>
        private ExcelFormat _format;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public PdfConverterToExcelOptions()
            : base()
        {
            // By default the output is XLSX, with no blank first column and no merging of
            // worksheets.
            this.MinimizeTheNumberOfWorksheets = false;
            this.InsertBlankColumnAtFirst = false;
            this.Format = ExcelFormat.XLSX;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Should minimize number of worksheets?
        /// </summary>
        public bool MinimizeTheNumberOfWorksheets
        {
            get { return _minimizeNumberOfWorksheets; }
            set { _minimizeNumberOfWorksheets = value; }
        }

        /// <summary>
        /// Should insert blank column at first?
        /// </summary>
        public bool InsertBlankColumnAtFirst
        {
            get { return _insertBlankColumnAtFirst; }
            set { _insertBlankColumnAtFirst = value; }
        }

        /// <summary>
        /// Gets or sets output Excel format.
        /// </summary>
        /// <value>
        /// The format.
        /// </value>
        public ExcelFormat Format
        {
            // Only the member name of this value is used when converting to the native format, so
            // adding a member here also needs a matching native member.
            get
            {
                return this._format;
            }

            set
            {
                this._format = value;
            }
        }

        #endregion
    }
}
