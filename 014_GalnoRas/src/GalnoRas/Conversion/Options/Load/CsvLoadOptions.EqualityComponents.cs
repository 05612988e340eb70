/*
 * Lists the values that take part in equality for CSV load options. Every component from the
 * spreadsheet base class comes first, then the separator, encoding and parsing flags, so both
 * inherited and CSV-specific settings are included.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Internal;
using GalnoRas.Conversion.Internal.Cells;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Csv loading options.
    /// </summary>
    [Serializable]
    public sealed partial class CsvLoadOptions : SpreadsheetLoadOptions
    {
        /// <summary>
        /// Gets comparison equality components.
        /// </summary>
        /// <returns>Return equality components</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Passes the inherited components through one by one, so spreadsheet-level settings
            // stay in the comparison alongside the CSV ones.
            foreach (object component in base.GetEqualityComponents())
            {
                yield return component;
            }
            yield return Separator;
            yield return IsMultiEncoded;
            yield return HasFormula;
            yield return ConvertNumericData;
            yield return ConvertDateTimeData;
            yield return Encoding;
        }
    }
}
