using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// The format options for the conversion of pdf file format documents
    /// <para>Possible values are:</para>
    /// <para><see cref="Pdf"/></para>
    /// <para><see cref="Jpg"/></para>
    /// <para><see cref="Tiff"/></para>
    /// <para><see cref="Ppm"/></para>
    /// <para><see cref="Png"/></para>
    /// <para><see cref="Bmp"/></para>
    /// <para><see cref="Gif"/></para>
    /// <para><see cref="Svg"/></para>
    /// <para><see cref="Doc"/></para>
    /// <para><see cref="Docx"/></para>
    /// <para><see cref="Ppt"/></para>
    /// <para><see cref="Pptm"/></para>
    /// <para><see cref="Pptx"/></para>
    /// <para><see cref="Pps"/></para>
    /// <para><see cref="Html"/></para>
    /// <para><see cref="Jpeg2000"/></para>
    /// <para><see cref="Epub"/></para>
    /// </summary>
    /// <remarks>Including <see cref="Xps"/> and <see cref="Webp"/>. Use this load options mainly for configuring file-format specific load options,
    /// such as removing embedded files, flatten fields and etc. Also you can use it to set source file password - if it's protected.</remarks>
    [Serializable]
    public sealed class PdfLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether it is necessary to remove embedded files from PDF file. Default value is <c>false</c>.
        /// </summary>
        /// <value>
        /// <c>true</c> if remove embedded files, otherwise, <c>false</c>.
        /// </value>
        public bool? RemoveEmbeddedFiles { get; set; } = false;
        /// <summary>
        /// Gets or sets the PDF source password. Default value is <c>null</c>.
        /// </summary>
        /// <value>
        /// The PDF source password.
        /// </value>
        public string Password { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether PDF annotations are hidden. Default value is <c>false</c>.
        /// </summary>
        /// <value>
        /// <c>true</c> if hidden PDF annotations, otherwise, <c>false</c>.
        /// </value>
        public bool? HidePdfAnnotations { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether PDF form fields are flatten. Default value is <c>false</c>.
        /// </summary>
        /// <value>
        /// <c>true</c> if flatten fields, otherwise, <c>false</c>.
        /// </value>
        public bool? FlattenAllFields { get; set; } = false;

        /// <summary>
        /// The nullable flags start at false, so a flag set explicitly to false equals a fresh
        /// object, while one set to null does not.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return RemoveEmbeddedFiles;
            yield return Password;
            yield return HidePdfAnnotations;
            yield return FlattenAllFields;
        }
    }
}
