/*
 * Exposes the spreadsheet loading settings as a lazily evaluated sequence of property values in a
 * fixed order, from format and fonts through layout, sheet selection, container and metadata
 * settings. Because the method uses yield return, each property is read only when enumeration
 * reaches it, so the values reflect the object's state at that moment rather than when the method
 * was called.
 */
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.FileTypes.Spreadsheets;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Set of options that are used in spreadsheet document loading.
    /// </summary>
    [System.Serializable(), ]
    public partial class SpreadsheetLoadOptions : LoadOptions, GalnoRas.Conversion.Contracts.IDocumentsContainerLoadOptions, IFontSubstituteLoadOptions, IMetadataLoadOptions
    {
        /// <summary>
        /// Stores object data in serialized form
        /// </summary>
        public global::System.Collections.Generic.IEnumerable<object> GetObjectData()
        {
            yield return Format;
            yield return DefaultFont;
            yield return FontSubstitutes;
            yield return ShowGridLines;
            yield return ShowHiddenSheets;
            yield return OnePagePerSheet;
            yield return OptimizePdfSize;
            yield return ConvertRange;
            yield return SkipEmptyRowsAndColumns;
            // Password is yielded as stored, so its value is part of anything built from this
            // sequence.
            yield return Password;
            yield return CheckExcelRestriction;
            yield return Sheets;
            yield return CultureInfo;
            yield return AllColumnsInOnePagePerSheet;
            yield return AutoFitRows;
            yield return RowsPerPage;
            yield return ColumnsPerPage;
            yield return ConvertOwner;
            yield return ConvertOwned;
            yield return Depth;
            yield return ClearBuiltInDocumentProperties;
            yield return ClearCustomDocumentProperties;
            yield return IgnoreFormulaCalculationErrors;
            yield return PreserveDocumentStructure;
            yield return PrintComments;
            // ResetFontFolders is last, so appending a value after it leaves earlier positions
            // unchanged, while inserting one elsewhere shifts every later position.
            yield return ResetFontFolders;
        }
    }
}
