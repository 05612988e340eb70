using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents options for conversion of the web document.
    /// </summary>
    [Serializable]
    public class WebConvertOptions : CommonConvertOptions<WebFileType>
    {
        /// <summary>
        /// Gets or sets output web format
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public new WebFileType Format { get; set; }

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
        /// Gets or sets indicates whether PDF should be used as an intermediate format when converting to the output format.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public bool? UsePdf { get; set; }
        /// <summary>
        /// Gets or sets the value indicating whether the output HTML document will contain all the graphical and textual content on a single page. 
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public bool? FixedLayout { get; set; }
        /// <summary>
        /// Gets or sets the value indicating whether page borders are shown when the fixed layout is used.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public bool? FixedLayoutShowBorders { get; set; }
        /// <summary>
        /// Gets or sets the output HTML document zoom in percents used for rendering of the HTML contents.
        /// PDF document can contain vector drawings/images and when it is scaled some fragments of the PDF document can appear blurred/pixelized if they are represented by vector images with insufficient resolution.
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
            // Password is declared on the base but not hidden here, and base is not called, so two
            // instances that differ only in password compare equal.
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            // UsePdf, FixedLayout and FixedLayoutShowBorders are compared separately. A border
            // flag set without a fixed layout still makes two instances unequal.
            yield return UsePdf;
            yield return FixedLayout;
            yield return FixedLayoutShowBorders;
            // A null Zoom differs from an explicit 100.
            yield return Zoom;
        }
    }
}
