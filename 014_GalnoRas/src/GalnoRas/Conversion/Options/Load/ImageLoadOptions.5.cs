using System.Collections.Generic;
using GalnoRas.Conversion.Options;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// ImageLoadOptions options file format of the image document
    /// <para>Possible values are:</para>
    /// <para><see cref="Bmp"/></para>
    /// <para><see cref="Csv"/></para>
    /// <para><see cref="Dicom"/></para>
    /// <para><see cref="Djvu"/></para>
    /// <para><see cref="Odg"/></para>
    /// <para><see cref="Emf"/></para>
    /// <para><see cref="Gif"/></para>
    /// <para><see cref="Potx"/></para>
    /// <para><see cref="Potm"/></para>
    /// <para><see cref="Png"/></para>
    /// <para><see cref="Ppm"/></para>
    /// <para><see cref="Pptx"/></para>
    /// <para><see cref="Pps"/></para>
    /// <para><see cref="Psd"/></para>
    /// <para><see cref="Pspx"/></para>
    /// <para><see cref="Tga"/></para>
    /// <para><see cref="Tiff"/></para>
    /// <para><see cref="Ttp"/></para>
    /// <para><see cref="Vsd"/></para>
    /// <para><see cref="Vst"/></para>
    /// <para><see cref="Vdx"/></para>
    /// <para><see cref="Vtx"/></para>
    /// <para><see cref="Wmf"/></para>
    /// <para><see cref="Dib"/></para>
    /// <para><see cref="Dcim"/></para>
    /// <para><see cref="Xaml"/></para>
    /// </summary>
    /// <remarks>Use this property mainly for configuring file-format specific load options,
    /// such as the default font to be used when CAD file does not contain information about any font preferences or the source file is protected by the password.</remarks>
    public sealed class ImageLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets or sets the default font to be used if a font is missing.
        /// </summary>
        public string DefaultFont { get; set; }

        /// <summary>
        /// A null DefaultFont and an empty string are different values here, so they make two
        /// settings unequal.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return DefaultFont;
        }
    }
}
