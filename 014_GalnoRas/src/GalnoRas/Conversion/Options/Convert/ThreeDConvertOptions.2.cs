using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents options for conversion of the 3d document.
    /// </summary>
    [Serializable]
    public class ThreeDConvertOptions : ConvertOptions<ThreeDFileType>, IPagedConvertOptions
    {
        /// <summary>
        /// Gets or sets output 3d format
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public new ThreeDFileType Format { get => base.Format; set => base.Format = value; }

        /// <summary>
        /// Gets or sets page number to convert.
        /// The default value is 1.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public int? PageNumber { get; set; }

        /// <summary>
        /// Gets or sets pages count.
        /// The default value is 0 and this means that all pages will be converted starting from the <see cref="P:GalnoRas.Conversion.Options.Convert.ThreeDConvertOptions.PageNumber" />.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public int? PagesCount { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // The base components are not included, so only the format and the page range identify
            // these options.
            yield return Format;
            yield return PageNumber;
            // A null PagesCount differs from an explicit 0, even though 0 is described as
            // converting all pages.
            yield return PagesCount;
        }
    }
}
