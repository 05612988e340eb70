using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Conversion options for image storages.
    /// </summary>
    [Serializable]
    public sealed partial class ImageConvertOptions : CommonConvertOptions<ImageFileType>
    {
        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            // The first five values match those of the other common option classes; the rest are
            // image-specific.
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            yield return Width;
            yield return Height;
            yield return UsePdf;
            yield return HorizontalResolution;
            yield return VerticalResolution;
            // PSD and JPEG options are value objects themselves, so they compare by their own
            // yielded settings rather than by reference.
            yield return TiffOptions;
            yield return PsdOptions;
            yield return WebpOptions;
            yield return Grayscale;
            yield return RotateAngle;
            yield return JpegOptions;
            yield return FlipMode;
            yield return Brightness;
            yield return Contrast;
            yield return Gamma;
        }
    }
}
