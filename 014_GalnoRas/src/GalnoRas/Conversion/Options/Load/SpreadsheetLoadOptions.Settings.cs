using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;
using System.Globalization;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Class SpreadsheetLoadOptions.
    /// </summary>
    [Serializable]
    public partial class SpreadsheetLoadOptions : LoadOptions, IDocumentsContainerLoadOptions, IFontSubstituteLoadOptions, IMetadataLoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadsheetLoadOptions"/> class.
        /// </summary>
        public SpreadsheetLoadOptions()
        {
            // This constructor switches restriction checking on, so a new instance validates sheet
            // and table names unless a caller turns it off.
            CheckExcelRestriction = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether each sheet is fitted on a separate page. If set to 'true', 
        /// an output file can be very large.
        /// </summary>
        /// <value>
        ///     <c>true</c> if each sheet is fitted on a separate page; otherwise, <c>false</c>.</value>
        public bool OnePagePerSheet { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether empty rows and columns are skipped during conversion.
        /// </summary>
        /// <value>
        ///     <c>True</c> to collapse empty rows and columns and effectively optimize page layout for only visible data; otherwise, <c>false</c>.</value>
        public bool SkipEmptyRowsAndColumns { get; set; }

        /// <summary>
        /// Gets or sets the document password.
        /// </summary>
        /// <value>The document password.</value>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to check sheet name restriction and table name restriction during conversion.
        /// </summary>
        /// <value><c>true</c> to validate restrictions; <c>false</c> to skip validation.</value>
        public bool CheckExcelRestriction { get; set; }

        /// <summary>
        /// Gets or sets the sheets to filter.
        /// </summary>
        /// <value>The sheet names to convert. If not specified then all sheets will be converted. Otherwise only specified sheets will be converted.</value>
        public List<string> Sheets { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets the culture information.
        /// </summary>
        /// <value>The culture information.</value>
        public CultureInfo CultureInfo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether all columns of every sheet should be fited to one page.
        /// Works only with 'OnePagePerSheet' enabled.
        /// </summary>
        public bool AllColumnsInOnePagePerSheet { get; set; }

        /// <summary>
        /// Produce sheet with auto fitting row height. It is supported only when OnePagePerSheet option is active.
        /// Supported only for spreadsheets converted to PDF format.
        /// </summary>
        public bool AutoFitRows { get; set; }

        /// <summary>
        /// Gets or sets a number of rows to be split per each page of the sheet. The actual value is calculated individually for each sheet
        /// as the maximum value of the rows count, default value (i.e. 65536 for .xls) and value of the RowsPerPage property.
        /// The final value for each page does not depend on limitations of the supported file formats.
        /// Works only with 'OnePagePerSheet' enabled.
        /// </summary>
        public int RowsPerPage { get; set; }

        /// <summary>
        /// Gets or sets a number of columns to be split per each page of the sheet.
        /// Works only with 'OnePagePerSheet' enabled.
        /// </summary>
        public int ColumnsPerPage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether all owner documents should be converted along with parent document.
        /// </summary>
        public bool ConvertOwner { get; set; }

        /// <summary>
        /// Gets and sets a value indicating whether to convert embedded owned objects.
        /// </summary>
        public bool ConvertOwned { get; set; }

        /// <summary>
        /// Gets or sets a limit of conversion depth. The value should be greater than 0.
        /// Conversion depth defines number of iteration frequency through owners and owned objects conversion. 
        /// For example, conversion depth of 2 means that document is converted along with its owner 
        /// documents and their owners. 
        /// </summary>
        public int Depth { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to clear document built-in properties. 
        /// This option is only supported for spreadsheet, word processing, slides and pdf documents converted 
        /// to PDF format only.
        /// </summary>
        public bool ClearBuiltInDocumentProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to clear other custom document properties. 
        /// This option is only supported for spreadsheet, word processing, slides and pdf documents converted 
        /// to PDF format only.
        /// </summary>
        public bool ClearCustomDocumentProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to ignore errors generated by spreadsheet document during formulas calculation and show error results in output file.
        /// </summary>
        public bool IgnoreFormulaCalculationErrors { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to preserve document structure. If value is true output file preserves outlines in form of bookmarks in PDF file.
        /// </summary>
        public bool PreserveDocumentStructure { get; set; }

        /// <summary>
        /// Gets and sets a value indicating whether document notes will be printed.
        /// </summary>
        /// <value>The print comments.</value>
        public PrintComments PrintComments { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to clear format specific font folders and restore only default font folders defined in the font configuration.
        /// </summary>
        public bool ResetFontFolders { get; set; }

        /// <summary>
        /// Wraps the options into object the array, for use in presets
        /// </summary>
        [Obsolete("Use WrapMembers extension method instead")]
        public override IEnumerable<object> WrapInObjectArray()
        {
            // The positions here are the preset's shape: other code reads and compares the values
            // by index, so inserting, removing or reordering an entry changes how stored presets
            // line up with the properties.
            yield return Format;
            // DefaultFont, FontSubstitutes, ShowGridLines, ShowHiddenSheets, OptimizePdfSize and
            // ConvertRange have no declaration in this part of the class, yet they are emitted
            // here alongside its own properties.
            yield return DefaultFont;
            yield return FontSubstitutes;
            yield return ShowGridLines;
            yield return ShowHiddenSheets;
            yield return OnePagePerSheet;
            yield return OptimizePdfSize;
            // ConvertRange sits between OptimizePdfSize and SkipEmptyRowsAndColumns, not at the
            // end, so every later index depends on it keeping this slot.
            yield return ConvertRange;
            yield return SkipEmptyRowsAndColumns;
            // The password is emitted like any other value, so any stored or compared preset holds
            // it too.
            yield return Password;
            yield return CheckExcelRestriction;
            // Sheets is yielded as the list itself, so a preset built from this sequence sees
            // later edits to the list, and an empty list means all sheets.
            yield return Sheets;
            // CultureInfo is null unless set, so the value at this position can be null.
            yield return CultureInfo;
            yield return AllColumnsInOnePagePerSheet;
            yield return AutoFitRows;
            // RowsPerPage and ColumnsPerPage default to 0 when not set, and 0 is what gets stored
            // at these positions.
            yield return RowsPerPage;
            yield return ColumnsPerPage;
            yield return ConvertOwner;
            yield return ConvertOwned;
            // Depth is stored as given; nothing here enforces the documented lower bound of 1.
            yield return Depth;
            yield return ClearBuiltInDocumentProperties;
            yield return ClearCustomDocumentProperties;
            yield return IgnoreFormulaCalculationErrors;
            yield return PreserveDocumentStructure;
            // PrintComments is an enum value, so presets store and compare its underlying member,
            // not a text label.
            yield return PrintComments;
            yield return ResetFontFolders;
        }
    }
}
