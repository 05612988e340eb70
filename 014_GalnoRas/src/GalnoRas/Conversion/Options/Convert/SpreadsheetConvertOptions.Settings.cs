using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents options for conversion of the spreadsheet document.
    /// </summary>
    [Serializable]
    public partial class SpreadsheetConvertOptions : CommonConvertOptions<SpreadsheetFileType>
    {
        /// <summary>
        /// Gets or sets output spreadsheet format
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public new SpreadsheetFileType Format { get => base.Format; set => base.Format = value; }

        /// <summary>
        /// Gets or sets output watermark.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public new WatermarkOptions Watermark { get; set; }

        /// <summary>
        /// Gets or sets page number to convert.
        /// The default value is 1.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public new int? PageNumber { get; set; }

        /// <summary>
        /// Gets or sets pages count.
        /// The default value is 0 and this means that all pages will be converted starting from the <see cref="P:GalnoRas.Conversion.CommonConvertOptions`1.PageNumber" />.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public new int? PagesCount { get; set; }

        /// <summary>
        /// Gets or sets pages to convert. Null or empty converts all pages. Negative values are used to exclude pages from conversion.
        /// The default value is null.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public new int[] Pages { get; set; }

        /// <summary>
        /// Gets or sets document password.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public new string Password { get; set; }

        /// <summary>
        /// Gets or sets the output file zoom in percents used for rendering of the output file contents.
        /// The file can contain vector drawings/images and when it is scaled some fragments of the file can appear blurred/pixelized if they are represented by vector images with insufficient resolution.
        /// The default value is 100.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public new float? Zoom { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // This override yields only the hiding properties declared in this class and does not
            // call base. Values stored in the hidden base properties through a base-typed
            // reference are ignored.
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            // Pages is yielded as a whole array, so element-wise comparison depends on
            // ValueObject. A null array and an empty array are separate values here, even though
            // both are described as converting all pages.
            yield return Pages;
            yield return Password;
            // A null Zoom and an explicit 100 differ, although 100 is the described default.
            yield return Zoom;
        }
    }
}
