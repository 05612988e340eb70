/*
 * Yields the spreadsheet load settings as one flat sequence of bare values, not name-value pairs,
 * so each setting is known only by its position. The sequence covers format, fonts, sheet layout
 * and paging, password, nested-document depth, metadata clearing and font folders. The CSV
 * subclass replays this whole sequence before adding its own values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Defines Excel format which document will be loaded from.
    /// </summary>
    [Serializable]
    public partial class SpreadsheetLoadOptions : LoadOptions, IDocumentsContainerLoadOptions, IMetadataLoadOptions
    {
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
        {
            // Format comes first, so a CSV options sequence also begins with it.
            yield return this.Format;
            yield return this.DefaultFont;
            yield return this.FontSubstitutes;
            yield return this.ShowGridLines;
            yield return this.ShowHiddenSheets;
            yield return this.OnePagePerSheet;
            yield return this.OptimizePdfSize;
            yield return this.ConvertRange;
            yield return this.SkipEmptyRowsAndColumns;
            yield return this.Password;
            yield return this.HideComments;
            yield return this.CheckExcelRestriction;
            // The Sheets collection is yielded as a single object, not one item per sheet.
            yield return this.Sheets;
            yield return this.CultureInfo;
            yield return this.AllColumnsInOnePagePerSheet;
            yield return this.AutoFitRows;
            yield return this.RowsPerPage;
            yield return this.ColumnsPerPage;
            yield return this.ConvertOwner;
            yield return this.ConvertOwned;
            yield return this.Depth;
            yield return this.ClearBuiltInDocumentProperties;
            yield return this.ClearCustomDocumentProperties;
            yield return this.IgnoreFormulaCalculationErrors;
            yield return this.PreserveDocumentStructure;
            yield return this.PrintComments;
            // ResetFontFolders is last, so any value added after it lands just before the
            // CSV-specific values in a CSV sequence.
            yield return this.ResetFontFolders;
        }
    }
}
