namespace GalnoRas.Conversion.Options.Convert
{
    using FileTypes;

    using System.Collections.Generic;

    /// <summary>
    /// Provides information about converting options for image document formats.
    /// </summary>
    [System.Serializable]
    public sealed partial class ImageConvertOptions : CommonConvertOptions<ImageFileType>
    {
        #region Public Methods

        public override IEnumerable<object> ValueObjectEquality()
        {
            // These members, in this order, make up equality; a setting left out here is ignored
            // when two image options are compared.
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
            // TiffOptions, PsdOptions, WebpOptions and JpegOptions are value objects themselves,
            // so nested settings take part in the comparison.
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

        #endregion
    }
}
