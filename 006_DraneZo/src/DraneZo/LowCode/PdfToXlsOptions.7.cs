using DraneZo.Exceptions;

namespace DraneZo.LowCode
{
    /// <summary>
    /// PDF to Excel options class
    /// </summary>
    public sealed class PdfToXlsOptions : PdfConverterOptions
    {
        /// <summary>
        /// Create instance of PdfToXlsOptions with default parameters.
        /// </summary>
        public PdfToXlsOptions()
        {
            // Defaults: no worksheet minimizing, no blank first column, and XLSX output.
            MinimizeTheNumberOfWorksheets = false;
            InsertBlankColumnAtFirst = false;
            // XLSX is the second enum member (value 1), so default(ExcelFormat) would be
            // XMLSpreadSheet2003. This is why the format is set explicitly.
            Format = ExcelFormat.XLSX;
        }

        /// <summary>
        /// Gets the operation name.
        /// </summary>
        /// <value>The name of the operation.</value>
        public override string OperationName => CreateOperationResult.PDFToXLS;

        /// <summary>
        /// Gets or sets value indicating whether to minimize the number of worksheets.
        /// </summary>
        public bool MinimizeTheNumberOfWorksheets { get; set; }

        /// <summary>
        /// Gets or sets value representing whether to insert a blank column at the first column.
        /// </summary>
        public bool InsertBlankColumnAtFirst { get; set; }

        /// <summary>
        /// Gets or sets the output excel format. XLSX is for Excel 2007 and later versions. XLS is for Excel 2003. CSV for cvs file.
        /// </summary>
        public ExcelFormat Format { get; set; }

        /// <summary>
        /// Enumerates the available excel formats.
        /// </summary>
        public enum ExcelFormat
        {
            /// <summary>
            /// The excel xml spread sheet 2003 format
            /// </summary>
            XMLSpreadSheet2003,
            /// <summary>
            /// The excel xlsx format
            /// </summary>
            XLSX,
            /// <summary>
            /// The excel csv format
            /// </summary>
            CSV,
            /// <summary>
            /// The excel xlsm format
            /// </summary>
            XLSM,
            /// <summary>
            /// The excel ods format
            /// </summary>
            ODS
        }
    }
}
