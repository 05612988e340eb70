namespace DraneZo.Plugins;

/// <summary>
///     Provides options for converting PDF into Spreadsheets.
/// </summary>
public sealed class PdfToXlsOptions : PdfConverterOptions
{
    /// <summary>
    ///     Represents the required format of the output Excel document.
    /// </summary>
    public enum ExcelFormat
    {
        /// <summary>
        ///     Excel 2003 and earlier Excel files.
        /// </summary>
        XMLSpreadSheet2003,

        /// <summary>
        ///     Excel document without macros capabilities. Office Excel 2007.
        /// </summary>
        XLSX,

        /// <summary>
        ///     Comma separated file.
        /// </summary>
        CSV,

        /// <summary>
        ///     Excel document with macro support.
        /// </summary>
        XLSM,

        /// <summary>
        ///     OpenOffice file extension for spreadsheet files.
        /// </summary>
        ODS
    }
    
    /// <summary>
    /// Plain backing fields with no validation, so any combination of flags and format is accepted.
    /// </summary>
    private bool _minimizeTheNumberOfWorksheets;
    private bool _insertBlankColumnAtFirst;
    private ExcelFormat _excelFormat;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="PdfToXlsOptions" /> class with default configuration values settings.
    /// </summary>
    public PdfToXlsOptions()
    {
        MinimizeTheNumberOfWorksheets = false;
        InsertBlankColumnAtFirst = false;
        // XLSX is set explicitly. Without it the field would hold the first member,
        // XMLSpreadSheet2003, its zero value.
        Format = ExcelFormat.XLSX;
    }

    /// <inheritdoc />
    public override string OperationName => "pdftoxls";

    /// <summary>
    ///     Preserve the number of generated worksheets regardless of the number of pages in the PDF.
    /// </summary>
    public bool MinimizeTheNumberOfWorksheets
    {
        get { return _minimizeTheNumberOfWorksheets; }
        set { _minimizeTheNumberOfWorksheets = value; }
    }

    /// <summary>
    ///     Insert blank column at first in worksheet, missing in source. Actually should be false. But some customer issues
    ///     required.
    /// </summary>
    public bool InsertBlankColumnAtFirst
    {
        get { return _insertBlankColumnAtFirst; }
        set { _insertBlankColumnAtFirst = value; }
    }

    /// <summary>
    ///     Specify different kinds of required formats of the output Excel file.
    /// </summary>
    public ExcelFormat Format
    {
        get { return _excelFormat; }
        set { _excelFormat = value; }
    }
}
