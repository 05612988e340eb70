using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents options for conversion of the presentation document.
    /// </summary>
    [Serializable]
    public class PresentationConvertOptions : CommonConvertOptions<PresentationFileType>
    {
        /// <summary>
        /// Gets or sets output presentation format
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public new PresentationFileType Format { get; set; }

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
            // Only this class's own values are yielded and base.GetEqualityComponents is not
            // called. Any base setting that these properties do not hide is left out of equality.
            yield return Format;
            // Watermark is declared with new and hides the base property. A value assigned through
            // a base-typed reference goes to the hidden base property and does not reach this
            // comparison.
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            // Pages is an array that is yielded as one object, so whether two arrays with the same
            // page numbers compare equal depends on how ValueObject compares elements.
            yield return Pages;
            // The password is part of equality, so the same options with a different password are
            // not equal.
            yield return Password;
            yield return Zoom;
        }
    }
}
