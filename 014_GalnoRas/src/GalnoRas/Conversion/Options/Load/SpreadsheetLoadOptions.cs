using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GalnoRas.Conversion.Options.Load
{    
    /// <summary>
    /// Represents optional parameters used to describe load options for spreadsheet file types
    /// </summary>
    [Serializable]
    public partial class SpreadsheetLoadOptions : LoadOptions, IDocumentsContainerLoadOptions, IFontSubstituteLoadOptions, IMetadataLoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadsheetLoadOptions"></see> class.
        /// </summary> 
        public SpreadsheetLoadOptions()
        {
            // Collections start empty rather than null. Empty Sheets and SheetIndexes lists mean
            // that no sheet filter is given.
            FontSubstitutes = new List<FontSubstitute>();
            OnePagePerSheet = false;            
            SkipEmptyRowsAndColumns = false;
            CheckExcelRestriction = false;
            Sheets = new List<string>();
            SheetIndexes = new List<int>();
            // The culture is taken from the current thread when the object is created, so two
            // instances built on different threads can differ.
            CultureInfo = CultureInfo.CurrentCulture;
            // 0 rows and 0 columns per page means no fixed split. These values are read only in
            // OnePagePerSheet mode with PDF output.
            RowsPerPage = 0;
            ColumnsPerPage = 0;
            // The workbook itself is converted, and embedded documents are skipped unless
            // ConvertOwned is set to true.
            ConvertOwner = true;
            ConvertOwned = false;
            Depth = 2;
            // Xlsx is the starting format, and subclasses such as TsvLoadOptions replace it.
            Format = SpreadsheetFileType.Xlsx;
            // Comments are not printed until a caller picks another mode.
            PrintComments = SpreadsheetPrintComments.PrintNoComments;
        }

        /// <summary>
        /// Gets or sets the list of sheets by name that will be converted.
        /// </summary>
        /// <value>List of sheets.</value>
        public IList<string> Sheets { get; set; }

        /// <summary>
        /// Gets or sets the ist of sheets by index that will be converted.
        /// </summary>
        /// <value>List of sheet indexes.</value>
        public IList<int> SheetIndexes { get; set; }

        /// <summary>
        /// Gets or sets the format of conversion.
        /// </summary>
        public new SpreadsheetFileType Format
        {
            get { return (SpreadsheetFileType)base.Format; }
            set { base.Format = value; }
        }

        /// <summary>
        /// Gets or sets default font
        /// </summary>
        public string DefaultFont { get; set; }

        /// <summary>
        /// Gets font substitutions.
        /// </summary>
        public IList<FontSubstitute> FontSubstitutes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the grid is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if grid is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool ShowGridLines { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether hidden sheets should be displayed.
        /// </summary>
        /// <value>
        /// <c>true</c> to show; otherwise, <c>false</c>.
        /// </value>
        public bool ShowHiddenSheets { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether convert by sheet.
        /// </summary>
        /// <value>
        /// <c>true</c> to enable one page per sheet.
        /// <c>false</c> print the whole worksheet content to one page.
        /// </value>
        public bool OnePagePerSheet { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether output PDF file size should be optimized.
        /// </summary>
        public bool OptimizePdfSize { get; set; }

        /// <summary>
        /// Gets or sets the worksheet range to convert.
        /// Empty string means the whole worksheet.
        /// Cell reference with columns letters and rows numbers separated by a colon is expected (f.e. A1:C5).
        /// </summary>
        public string ConvertRange { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether blank, whitespace, hidden and trailing rows and columns should be removed.
        /// </summary>
        public bool SkipEmptyRowsAndColumns { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Excel restrictions check should be done.
        /// </summary>
        /// <value>
        ///   <c>true</c> if check is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool CheckExcelRestriction { get; set; }

        /// <summary>
        /// Gets or sets culture info for converted document.
        /// </summary>
        /// <value>
        /// The culture info.
        /// </value>
        public CultureInfo CultureInfo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether all columns should fit to one page. Only used in OnePagePerSheet mode with PDF format.
        /// </summary>
        public bool AllColumnsInOnePagePerSheet { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the tool should fit all rows to pages based on the 'ColumnsPerPage' parameter. Only used in OnePagePerSheet mode with PDF format.
        /// </summary>
        public bool AutoFitRows { get; set; }

        /// <summary>
        /// Gets or sets the columns per page. Only used in OnePagePerSheet mode with PDF format.
        /// </summary>
        public int ColumnsPerPage { get; set; }

        /// <summary>
        /// Gets or sets the rows per page. Only used in OnePagePerSheet mode with PDF format.
        /// </summary>
        public int RowsPerPage { get; set; }

        /// <summary>
        /// Gets a value indicating whether the owner document will be converted.
        /// </summary>
        public bool ConvertOwner { get; set; }

        /// <summary>
        /// Gets a value indicating whether the owned documents will be converted.
        /// </summary>
        public bool ConvertOwned { get; set; }

        /// <summary>
        /// Gets or sets the maximum depth of document nesting that will be converted.
        /// </summary>
        public int Depth { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether built-in document properties should be cleared.
        /// </summary>
        public bool ClearBuiltInDocumentProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether custom document properties should be cleared.
        /// </summary>
        public bool ClearCustomDocumentProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether calculation errors that occurred during formula recalculation should be ignored.
        /// </summary>
        public bool IgnoreFormulaCalculationErrors { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether spreadsheet document structure (grouping) will be preserved during the conversion.
        /// </summary>
        public bool PreserveDocumentStructure { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether comments printing should be enabled.
        /// </summary>
        public SpreadsheetPrintComments PrintComments { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a font folder should be cleared.
        /// </summary>
        public bool ResetFontFolders { get; set; }

        /// <inheritdoc />
        public object Clone()
        {
            // The clone shares the Sheets, SheetIndexes and FontSubstitutes lists and the
            // CultureInfo with the original, so editing a list on either object affects both.
            return MemberwiseClone();
        }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Sheets and SheetIndexes are compared element by element, so two options objects that
            // differ only in their sheet selection do not compare equal.
            yield return Sheets?.Count;
            if (Sheets != null)
            {
                foreach (var sheet in Sheets)
                {
                    yield return sheet;
                }
            }
            yield return SheetIndexes?.Count;
            if (SheetIndexes != null)
            {
                foreach (var sheetIndex in SheetIndexes)
                {
                    yield return sheetIndex;
                }
            }
            yield return Format;
            yield return DefaultFont;
            yield return FontSubstitutes;
            yield return ShowGridLines;
            yield return ShowHiddenSheets;
            yield return OnePagePerSheet;            
            yield return OptimizePdfSize;   
            yield return ConvertRange;
            yield return SkipEmptyRowsAndColumns;
            yield return Password;
            yield return CheckExcelRestriction;
            yield return CultureInfo;
            yield return AllColumnsInOnePagePerSheet;
            yield return AutoFitRows;
            yield return ColumnsPerPage;
            yield return RowsPerPage;
            yield return ConvertOwner;
            yield return ConvertOwned;
            yield return Depth;
            yield return ClearBuiltInDocumentProperties;
            yield return ClearCustomDocumentProperties;
            yield return IgnoreFormulaCalculationErrors;
            yield return PreserveDocumentStructure;
            yield return PrintComments;
            yield return ResetFontFolders;
        }
    }
}
