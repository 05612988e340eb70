using System;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    /// Represents Spreadsheet formats.
    /// </summary>
    [Serializable]
    public sealed class SpreadsheetFileType : FileType
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SpreadsheetFileType() { }

        /// <summary>
        /// Xltm reuses the Xlt MIME type. Dif is excluded as a source, and Ots and Numbers are
        /// excluded as targets. Those arrays depend on the entries above them already being
        /// initialised.
        /// </summary>
        private SpreadsheetFileType(string extension, string mimeType) : base(extension, Resources.SpreadsheetFormatFamily, mimeType)
        {
        }

        /// <summary>
        /// XLS - the Microsoft Excel 97/2000/XP format.
        /// </summary>
        public static readonly SpreadsheetFileType Xls = new SpreadsheetFileType(Resources.Xls_Extension, Resources.Xls_MimeType);

        /// <summary>
        /// XLSX - the Microsoft Excel 2007/2010/2013 Open XML format.
        /// </summary>
        public static readonly SpreadsheetFileType Xlsx = new SpreadsheetFileType(Resources.Xlsx_Extension, Resources.Xlsx_MimeType);

        /// <summary>
        /// XLSM - the Microsoft Excel 2007/2010/2013 Macro-Enabled Workbook.
        /// </summary>
        public static readonly SpreadsheetFileType Xlsm = new SpreadsheetFileType(Resources.Xlsm_Extension, Resources.Xlsm_MimeType);

        /// <summary>
        /// XLSB - the Excel Binary Workbook.
        /// </summary>
        public static readonly SpreadsheetFileType Xlsb = new SpreadsheetFileType(Resources.Xlsb_Extension, Resources.Xlsb_MimeType);

        /// <summary>
        /// ODS - the OASIS OpenDocument format for spreadsheets.
        /// </summary>
        public static readonly SpreadsheetFileType Ods = new SpreadsheetFileType(Resources.Ods_Extension, Resources.Ods_MimeType);

        /// <summary>
        /// OTS - the OpenDocument Spreadsheet template.
        /// </summary>
        public static readonly SpreadsheetFileType Ots = new SpreadsheetFileType(Resources.Ots_Extension, Resources.Ots_MimeType);

        /// <summary>
        /// XLTX - the Microsoft Excel 2007/2010/2013 Open XML Template.
        /// </summary>
        public static readonly SpreadsheetFileType Xltx = new SpreadsheetFileType(Resources.Xltx_Extension, Resources.Xltx_MimeType);

        /// <summary>
        /// XLT - the Microsoft Excel Binary Template.
        /// </summary>
        public static readonly SpreadsheetFileType Xlt = new SpreadsheetFileType(Resources.Xlt_Extension, Resources.Xlt_MimeType);

        /// <summary>
        /// XLTM - the Microsoft Excel 2007/2010/2013 Macro-Enabled Template.
        /// </summary>
        public static readonly SpreadsheetFileType Xltm = new SpreadsheetFileType(Resources.Xltm_Extension, Resources.Xlt_MimeType);

        /// <summary>
        /// TSV - the Tab-Separated Values format for the spreadsheet.
        /// </summary>
        public static readonly SpreadsheetFileType Tsv = new SpreadsheetFileType(Resources.Tsv_Extension, Resources.Tsv_MimeType);

        /// <summary>
        /// XLAM - the Microsoft Excel 2007 Macro-Enabled Add-In file format.
        /// </summary>
        public static readonly SpreadsheetFileType Xlam = new SpreadsheetFileType(Resources.Xlam_Extension, Resources.Xlam_MimeType);

        /// <summary>
        /// CSV - the comma-separating values format that is plain text.
        /// </summary>
        public static readonly SpreadsheetFileType Csv = new SpreadsheetFileType(Resources.Csv_Extension, Resources.Csv_MimeType);

        /// <summary>
        /// FODS - a flat XML-based OpenDocument spreadsheet format.
        /// </summary>
        public static readonly SpreadsheetFileType Fods = new SpreadsheetFileType(Resources.Fods_Extension, Resources.Fods_MimeType);

        /// <summary>
        /// DIF - the Data Interchange Format.
        /// </summary>
        public static readonly SpreadsheetFileType Dif = new SpreadsheetFileType(Resources.Dif_Extension, Resources.Dif_MimeType);

        /// <summary>
        /// SXC - the OpenOffice and StarOffice Calc file format.
        /// </summary>
        public static readonly SpreadsheetFileType Sxc = new SpreadsheetFileType(Resources.Sxc_Extension, Resources.Sxc_MimeType);

        /// <summary>
        /// NUMBERS - the Apple format Numbers.
        /// </summary>
        public static readonly SpreadsheetFileType Numbers = new SpreadsheetFileType(Resources.Numbers_Extension, Resources.Numbers_MimeType);

        /// <summary>
        /// Represents the file types, which is not supported as source.
        /// </summary>
        internal static readonly FileType[] ExcludedSourceTypes = new[] { Dif };

        /// <summary>
        /// Represents the file types, which is not supported as target.
        /// </summary>
        internal static readonly FileType[] ExcludedTargetTypes = new[] { Ots, Numbers };

        /// <summary>
        /// Gets load options based on the current file type.
        /// </summary>
        /// <returns>Load options.</returns>
        internal override LoadOptions CreateLoadOptions()
        {
            // Tsv and Csv are the only spreadsheet entries with dedicated load options. Each is
            // compared against its static instance.
            if (this == Tsv)
            {
                // TsvLoadOptions is returned without Format being set.
                return new TsvLoadOptions();
            }
            else if (this == Csv)
            {
                // CsvLoadOptions is likewise returned without Format being set.
                return new CsvLoadOptions();
            }
            // Every other spreadsheet type, including Dif, falls through to the generic options,
            // which carry this entry as Format.
            return new SpreadsheetLoadOptions() { Format = this };
        }

        /// <summary>
        /// Gets convert options based on the current file type.
        /// </summary>
        /// <returns>Convert options.</returns>
        internal override ConvertOptions CreateConvertOptions() => new SpreadsheetConvertOptions() { Format = this };
    }
}
