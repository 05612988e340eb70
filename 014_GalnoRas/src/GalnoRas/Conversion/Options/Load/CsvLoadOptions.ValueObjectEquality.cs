namespace GalnoRas.Conversion.Options.Load
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides information about extended loading options for CSV with other complex documents formats.
    /// </summary>
    public sealed partial class CsvLoadOptions : LoadOptions
    {
        #region Public Methods

        /// <summary>
        /// Separator and Encoding both count, so the same file loaded with a different separator or
        /// encoding is a different options value.
        /// </summary>
        public override IEnumerable<object> ValueObjectEquality()
        {
            yield return Format;
            yield return Separator;
            yield return IsMultiEncoded;
            yield return HasFormula;
            yield return ConvertNumericData;
            yield return ConvertDateTimeData;
            yield return Encoding;
        }

        #endregion
    }
}
