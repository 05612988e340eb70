using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Defines CSV which document will be loaded from.
    /// </summary>
    [Serializable]
    public sealed partial class CsvLoadOptions : SpreadsheetLoadOptions
    {
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
        {
            // Base settings come first, so a CSV set compares equal to another only when every
            // inherited spreadsheet setting also matches.
            foreach (object o in base.GetProperties())
            {
                yield return o;
            }
            // CSV-specific settings follow the base ones in a fixed order; moving one changes the
            // sequence and breaks equality with sets built before.
            yield return this.Separator;
            yield return this.IsMultiEncoded;
            yield return this.HasFormula;
            yield return this.ConvertNumericData;
            yield return this.ConvertDateTimeData;
            yield return this.Encoding;
        }
    }
}
