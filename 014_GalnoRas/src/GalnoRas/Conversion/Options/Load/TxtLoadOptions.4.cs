using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// The format load options for TXT farmat document.
    /// <para>Possible values are:<see cref="GalnoRas.Conversion.FileType.Txt" /></para>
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
    public sealed class TxtLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets or sets a value identifies whether the given numbering must be identified or not if any whitespaces found before
        /// numbering. Default value is <c>false</c>.
        /// </summary>
        public bool? DetectNumberingWithWhitespaces { get; set; } = false;
        /// <summary>
        /// Gets or sets options to store the whitespaces, add the whitespaces as text or trim the whitespaces at the end of the text. Default value is <see cref="GalnoRas.Conversion.Options.Convert.TrailingSpacesOptions.Trim"/>
        /// </summary>
        public TrailingSpacesOptions TrailingSpacesOptions { get; set; } = TrailingSpacesOptions.Trim;
        /// <summary>
        /// Gets or sets options to store the whitespaces, add the whitespaces as text or trim the whitespaces before the text. Default value is <see cref="GalnoRas.Conversion.Options.Convert.TrailingSpacesOptions.Trim"/>
        /// </summary>
        public TrailingSpacesOptions LeadingSpacesOptions { get; set; } = TrailingSpacesOptions.Trim;
        /// <summary>
        /// Gets or sets text encoding options. Default value is <c>null</c>.
        /// </summary>
        public TextEncoding Encoding { get; set; }

        /// <summary>
        /// Both spacing options start at Trim and DetectNumberingWithWhitespaces starts at false,
        /// so a fresh object equals one where these are set explicitly to the same values.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return DetectNumberingWithWhitespaces;
            // The trailing and leading options use the same enum type but are listed separately,
            // so swapping their values makes the settings unequal.
            yield return TrailingSpacesOptions;
            yield return LeadingSpacesOptions;
            // Encoding starts at null, so setting any encoding makes the settings unequal to a
            // fresh object.
            yield return Encoding;
        }
    }   
}
