/*
 * Yields the twelve spreadsheet load settings as objects in a fixed order through a private
 * iterator, from format through the excel restriction check.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Spreadsheet load options
    /// </summary>
    [Serializable]
    public partial class SpreadsheetLoadOptions : LoadOptions
    {
        /// <summary>
        /// A property changed between two steps of the enumeration shows its new value in the later
        /// elements, because each yield reads it afresh.
        /// </summary>
        IEnumerable<object> EnumerateOptionValues()
        {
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
        }
    }
}
