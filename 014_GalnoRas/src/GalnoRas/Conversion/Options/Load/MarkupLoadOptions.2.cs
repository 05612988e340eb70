using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// The format load options for MD document.
    /// <para>Possible values are:<see cref="GalnoRas.Conversion.FileType.Markdown" /></para>
    /// <para><see cref="GalnoRas.Conversion.FileType.Drawio"/></para>
    /// <para><see cref="GalnoRas.Conversion.FileType.MxFile"/></para>
    /// <para><see cref="GalnoRas.Conversion.FileType.Pdf"/></para>
    /// <para><see cref="GalnoRas.Conversion.FileType.Html5"/></para>
    /// <para><see cref="GalnoRas.Conversion.FileType.Doc"/></para>
    /// <para><see cref="GalnoRas.Conversion.FileType.Docx"/></para>
    /// <para><see cref="GalnoRas.Conversion.FileType.Dot"/></para>
    /// <para><see cref="GalnoRas.Conversion.FileType.Dotx"/></para>
    /// <para><see cref="GalnoRas.Conversion.FileType.Jpg"/></para>
    /// <para><see cref="GalnoRas.Conversion.FileType.Bmp"/></para>
    /// <para><see cref="GalnoRas.Conversion.FileType.Gif"/></para>
    /// <para><see cref="GalnoRas.Conversion.FileType.Png"/></para>
    /// <para><see cref="GalnoRas.Conversion.FileType.Tiff"/></para>
    /// <para><see cref="GalnoRas.Conversion.FileType.Svg"/></para>
    /// <para><see cref="GalnoRas.Conversion.FileType.Epub"/></para>
    /// </summary>
    public sealed class MarkupLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether page numbering is applied.
        /// </summary>
        public bool PageNumbering { get; set; }

        /// <summary>
        /// Format is not listed here, unlike the other settings classes, so two markdown settings
        /// with the same PageNumbering are equal whatever their formats.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return PageNumbering;
        }
    }
}
