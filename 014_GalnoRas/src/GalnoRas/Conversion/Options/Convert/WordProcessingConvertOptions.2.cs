using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents options for conversion of the word processing document.
    /// </summary>
    [Serializable]
    public class WordProcessingConvertOptions : CommonConvertOptions<WordProcessingFileType>, IPageMarginConvertOptions, IPageSizeConvertOptions, IPageOrientationConvertOptions, IPdfRecognitionModeOptions
    {
        /// <summary>
        /// Gets or sets output word processing format
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public new WordProcessingFileType Format { get => base.Format; set => base.Format = value; }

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
        /// Gets or sets page width. If Height or Width aren't set then Width or Height will be calculated automatically from source document, if that is possible.
        /// The default value is 0.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public int? Width { get; set; }

        /// <summary>
        /// Gets or sets page height. If Height or Width aren't set then Width or Height will be calculated automatically from source document, if that is possible.
        /// The default value is 0.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public int? Height { get; set; }

        /// <summary>
        /// Gets or sets output resolution setting.
        /// The default value is 192.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public int? Dpi { get; set; }

        /// <summary>
        /// Gets or sets document password.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public new string Password { get; set; }

        /// <summary>
        /// Gets or sets options for saving Image and Pdf as RTF.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public RtfOptions RtfOptions { get; set; }

        /// <summary>
        /// Gets or sets the output file zoom in percents used for rendering of the output file contents.
        /// The file can contain vector drawings/images and when it is scaled some fragments of the file can appear blurred/pixelized if they are represented by vector images with insufficient resolution.
        /// The default value is 100.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public new float? Zoom { get; set; }

        /// <summary>
        /// Gets or sets the margin top option.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public float? MarginTop { get; set; }

        /// <summary>
        /// Gets or sets the margin bottom option. The default value is 0.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public float? MarginBottom { get; set; }

        /// <summary>
        /// Gets or sets the margin left option. The default value is 0.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public float? MarginLeft { get; set; }

        /// <summary>
        /// Gets or sets the margin right option. The default value is 0.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public float? MarginRight { get; set; }

        /// <summary>
        /// Gets or sets the PDF recognition mode.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public PdfRecognitionMode PdfRecognitionMode { get; set; }

        /// <summary>
        /// Gets or sets the page size.
        /// <para />If Height and Width are set then PageSize will be ignored.  The default value is <see cref="F:GalnoRas.Conversion.Options.Convert.PageSize.A4" />.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public PageSize PageSize { get; set; }

        /// <summary>
        /// Gets or sets the page orientation. The default value is <see cref="F:GalnoRas.Conversion.Options.Convert.PageOrientation.Default" />.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public PageOrientation PageOrientation { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // The order follows the declarations. Base is not called, so settings held only in
            // hidden base properties are left out.
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            // Width and Height are compared as set. A null value, which leaves the size to be
            // calculated, differs from an explicit 0.
            yield return Width;
            yield return Height;
            yield return Dpi;
            // The password is part of equality, so the same layout with a different password is
            // not equal.
            yield return Password;
            // RtfOptions is compared through its own equality components.
            yield return RtfOptions;
            yield return Zoom;
            yield return MarginTop;
            yield return MarginBottom;
            yield return MarginLeft;
            yield return MarginRight;
            yield return PdfRecognitionMode;
            // PageSize is compared even when Width and Height are both set and the size would be
            // ignored, so such instances can differ only by an unused PageSize.
            yield return PageSize;
            yield return PageOrientation;
        }
    }
}
