using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents specific options for loading csv.
    /// </summary>
    [Serializable]
    public sealed partial class CsvLoadOptions : SpreadsheetLoadOptions
    {
        /// <summary>
        /// Gets or sets value that determines if the csv file is multi-encoded.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public bool? IsMultiEncoded { get; set; }

        /// <summary>
        /// Gets or sets value that determines if csv formulas will be loaded.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public bool? HasFormula { get; set; }

        /// <summary>
        /// Gets or sets value that determines if values in numeric columns will be converted to numeric types.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public bool? ConvertNumericData { get; set; }

        /// <summary>
        /// Gets or sets value that determines if values in dates columns will be converted to dates.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public bool? ConvertDateTimeData { get; set; }

        /// <summary>
        /// Gets or sets csv delimiter.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public string Separator { get; set; }

        /// <summary>
        /// Gets or sets csv encoding.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public CsvEncoding Encoding { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Unlike the other load options, this one includes the base spreadsheet components
            // first. Dropping this loop would make CSV options that differ only in spreadsheet
            // settings compare equal.
            foreach (var component in base.GetEqualityComponents())
            {
                yield return component;
            }
            // Separator is compared as a string, so a null separator and an empty one are
            // different values.
            yield return Separator;
            yield return IsMultiEncoded;
            yield return HasFormula;
            yield return ConvertNumericData;
            yield return ConvertDateTimeData;
            // Encoding is compared through its own equality.
            yield return Encoding;
        }
    }
}
