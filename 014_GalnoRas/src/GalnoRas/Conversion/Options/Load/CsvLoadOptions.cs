/*
 * Lists the CSV load options' values as one flat sequence: every item the spreadsheet base yields
 * comes first, then the six CSV-specific values in a fixed order.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Specifies settings to load CSV files.
    /// </summary>
    [Serializable]
    public sealed partial class CsvLoadOptions : SpreadsheetLoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            foreach (var item in base.GetEnumerator())
            {
                yield return item;
            }

            // The separator's position in the sequence depends on how many items the base sequence
            // yields before it.
            yield return Separator;
            yield return IsMultiEncoded;
            yield return HasFormula;
            yield return ConvertNumericData;
            yield return ConvertDateTimeData;
            yield return Encoding;
        }
    }
}
