namespace DraneZo.LowCode;

/// <summary>
/// Settings for PDF-to-spreadsheet conversion. The defaults are XLSX, no worksheet minimising and
/// no blank first column.
/// </summary>
public sealed class PdfToXlsOptions : PdfConverterOptions
{
    private bool minimizeTheNumberOfWorksheets;
    private bool insertBlankColumnAtFirst;
    private ExcelFormat format;
    
    public enum ExcelFormat
    {
        /// <summary>
        /// A markup language based on XML that is readable by Microsoft Excel 2003 and after
        /// </summary>
        XMLSpreadSheet2003,

        /// <summary>
        /// A spreadsheet file format used by Microsoft Excel 2007 and after. XLSX format
        /// </summary>
        XLSX,

        /// <summary>
        /// Comma separated value format file, that stores tabular data (numbers and text) in plain-text form
        /// </summary>
        CSV,

        /// <summary>
        /// A spreadsheet file format used by Microsoft Excel 2007 and after that also supports macros      
        /// </summary>
        XLSM,

        /// <summary>
        /// OpenDocument Format for spreadsheets
        /// </summary>
        ODS
    }

    public PdfToXlsOptions()
    {
        MinimizeTheNumberOfWorksheets = false;
        InsertBlankColumnAtFirst = false;
        Format = ExcelFormat.XLSX;
    }

    /// <summary>
    /// Unlike the other options, this name is not in snake case. Code that matches on it must use
    /// this exact string.
    /// </summary>
    public override string OperationName => "PdfToExcel";

    public bool MinimizeTheNumberOfWorksheets
    {
        get => minimizeTheNumberOfWorksheets;
        set => minimizeTheNumberOfWorksheets = value;
    }
    
    public bool InsertBlankColumnAtFirst
    {
        get => insertBlankColumnAtFirst;
        set => insertBlankColumnAtFirst = value;
    }
    
    public ExcelFormat Format
    {
        get => format;
        set => format = value;
    }
}
