using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

#pragma warning disable S101, S3218, S995
namespace GalnoRas.Conversion.Options.Convert;

using System;

/// <summary>
/// Width and Height are non-nullable, so zero stands for not set rather than null.
/// </summary>
[Serializable]
public sealed partial class ImageConvertOptions : CommonConvertOptions<ImageFileType>
{
    public int Width { get; set; }

    public int Height { get; set; }

    public bool UsePdf { get; set; }

    public double? HorizontalResolution { get; set; }

    public double? VerticalResolution { get; set; }

    public TiffOptions? TiffOptions { get; set; }

    public PsdOptions? PsdOptions { get; set; }

    public WebpOptions? WebpOptions { get; set; }

    public bool? Grayscale { get; set; }

    public float? RotateAngle { get; set; }

    public JpegOptions? JpegOptions { get; set; }

    public string? FlipMode { get; set; }

    public int? Brightness { get; set; }

    public int? Contrast { get; set; }

    public int? Gamma { get; set; }

    public int? BackgroundColor { get; set; }

    /// <summary>
    /// Nested TIFF, PSD, WebP and JPEG options are compared as components, so their own equality
    /// decides the result.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.Format;

        yield return this.Watermark;

        yield return this.PageNumber;

        yield return this.PagesCount;

        yield return this.Pages;

        yield return this.Width;

        yield return this.Height;

        yield return this.UsePdf;

        yield return this.HorizontalResolution;

        yield return this.VerticalResolution;

        // A null nested option differs from a set one even if all of its fields are null.
        yield return this.TiffOptions;

        yield return this.PsdOptions;

        yield return this.WebpOptions;

        yield return this.Grayscale;

        yield return this.RotateAngle;

        yield return this.JpegOptions;

        yield return this.FlipMode;

        yield return this.Brightness;

        yield return this.Contrast;

        yield return this.Gamma;

        yield return this.BackgroundColor;
    }
}
