using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Options class which is used when converting to spreadsheet files.
    /// </summary>
    [Serializable]
    public partial class SpreadsheetConvertOptions : CommonConvertOptions<SpreadsheetFileType>
    {
        /// <summary>
        /// Gets comparison equality components.
        /// </summary>
        /// <returns>Return equality components</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Equality is decided only by the values yielded here. A new setting that is not added
            // to this list will not make two spreadsheet option sets differ.
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            yield return Password;
            yield return Zoom;
        }
    }
}
