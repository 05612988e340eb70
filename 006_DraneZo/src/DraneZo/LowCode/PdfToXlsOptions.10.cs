namespace DraneZo.LowCode
{
	/// <summary>
	/// Options for converter Pdf files into excel files.
	/// </summary>
	public sealed class PdfToXlsOptions : PdfConverterOptions
	{
		/// <summary>
		/// Format of Excel output.
		/// </summary>
		public enum ExcelFormat
		{
			/// <summary>
			/// Format is .xls
			/// </summary>
			XMLSpreadSheet2003,
			/// <summary>
			/// Format is .xlsx
			/// </summary>
			XLSX,
			/// <summary>
			/// Format is .csv
			/// </summary>
			CSV,
			/// <summary>
			/// Format is .xlsm
			/// </summary>
			XLSM,
			/// <summary>
			/// Format is .ODS
			/// </summary>
			ODS
		}

		/// <summary>
		/// Constructor for a new instance of <see cref="PdfToXlsOptions"/> class.
		/// </summary>
		public PdfToXlsOptions()
		{
			// Defaults are no worksheet minimising, no leading blank column and XLSX output.
			// Because these are settable auto-properties, callers may change any of them after
			// construction.
			this.MinimizeTheNumberOfWorksheets = false;
			this.InsertBlankColumnAtFirst = false;
			this.Format = ExcelFormat.XLSX;
		}

		/// <summary>
		/// Returns operation name. Name of the operation defines what should be done with input based on the options.
		/// </summary>
		public override string OperationName => "Pdf.ConvertPdfToXls";

		/// <summary>
		/// Extract all page text into single tables when possible, minimzing the number of sheets.
		/// </summary>
		public bool MinimizeTheNumberOfWorksheets
		{ get; set; }

		/// <summary>
		/// Inserts a blank column at the first, which
		/// synchronizes the row you filled and the page.
		/// </summary>
		public bool InsertBlankColumnAtFirst
		{ get; set; }

		/// <summary>
		/// Gets or sets format of Excel output.
		/// </summary>
		public ExcelFormat Format
		{ get; set; }
	}
}
