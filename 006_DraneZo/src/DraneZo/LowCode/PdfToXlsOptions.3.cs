/*
 * Settings for a PDF-to-spreadsheet conversion: the target format, whether to minimize the number
 * of worksheets, and whether to insert a blank first column. The constructor turns both flags off
 * and picks XLSX. The operation name reports the conversion as "pdftoexcel".
 */
namespace DraneZo.LowCode
{
    public sealed class PdfToXlsOptions : PdfConverterOptions
    {
        public enum ExcelFormat
        {
            XMLSpreadSheet2003,
            XLSX,
            CSV,
            XLSM,
            ODS
        }

        bool minimizeNumberOfWorksheets;
        bool insertBlankColumnAtFirst;
        ExcelFormat saveFormat;

        public PdfToXlsOptions()
        {
            MinimizeTheNumberOfWorksheets = false;
            InsertBlankColumnAtFirst = false;
            Format = ExcelFormat.XLSX;
        }

        public override string OperationName
        {
            get { return "pdftoexcel"; }
        }

        public bool MinimizeTheNumberOfWorksheets
        {
            get { return minimizeNumberOfWorksheets; }
            set { minimizeNumberOfWorksheets = value; }
        }

        public bool InsertBlankColumnAtFirst
        {
            get { return insertBlankColumnAtFirst; }
            set { insertBlankColumnAtFirst = value; }
        }

        public ExcelFormat Format
        {
            get { return saveFormat; }
            set { saveFormat = value; }
        }
    }
}
