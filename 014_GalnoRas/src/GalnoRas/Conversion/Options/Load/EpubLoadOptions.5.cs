using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// EpubLoadOptions options file format for the Epub e-book document
    /// <para>Possible values are:</para>
    /// <para><see cref="Epub"/></para>
    /// <para><see cref="Pdf"/></para>
    /// <para><see cref="Jpg"/></para>
    /// <para><see cref="Tiff"/></para>
    /// <para><see cref="Png"/></para>
    /// <para><see cref="Bmp"/></para>
    /// <para><see cref="Gif"/></para>
    /// <para><see cref="Doc"/></para>
    /// <para><see cref="Docx"/></para>
    /// <para><see cref="Mobi"/></para>
    /// </summary>
    public sealed class EpubLoadOptions : LoadOptions
    {
        /// <summary>
        /// The format is the only value this class has, so two e-book settings with the same format
        /// are always equal.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
        }
    }
}
