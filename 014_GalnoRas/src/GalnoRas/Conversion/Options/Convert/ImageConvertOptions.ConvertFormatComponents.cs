using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Formatting;
using GalnoRas.Conversion.Options.Convert.Utils;

namespace GalnoRas.Conversion.Options.Convert
{
    [Serializable]
    public sealed partial class ImageConvertOptions : CommonConvertOptions<ImageFileType>
    {
        /// <summary>
        /// Every image setting is compared, from the nested format options to the colour
        /// adjustments and the crop area, so any single difference makes two options unequal.
        /// </summary>
        protected override IEnumerable<object> GetConvertFormatComponents()
        {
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
            yield return BackgroundColor;
            yield return CropArea;
        }
    }
}
