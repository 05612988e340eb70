using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

#pragma warning disable S101
namespace GalnoRas.Conversion.Options.Convert;

using System;

/// <summary>
/// PDF options: Width and Height are non-nullable ints, so zero is the unset value, while margins
/// and Dpi use null.
/// </summary>
[Serializable]
public partial class PdfConvertOptions : CommonConvertOptions<PdfFileType>, IPageMarginConvertOptions, IPageSizeConvertOptions, IPageOrientationConvertOptions
{
    public int Width { get; set; }

    public int Height { get; set; }

    public int? Dpi { get; set; }

    public string? Password { get; set; }

    public int? MarginTop { get; set; }

    public int? MarginBottom { get; set; }

    public int? MarginLeft { get; set; }

    public int? MarginRight { get; set; }

    public PdfFormattingOptions? PdfOptions { get; set; }

    public string? Rotate { get; set; }

    public string? PageSize { get; set; }

    public string? PageOrientation { get; set; }

    /// <summary>
    /// Nested PdfOptions compares by value, so two options with equal formatting settings are
    /// equal.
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

        yield return this.Dpi;

        // Password participates in equality and hashing alongside layout settings.
        yield return this.Password;

        yield return this.MarginTop;

        yield return this.MarginBottom;

        yield return this.MarginLeft;

        yield return this.MarginRight;

        yield return this.PdfOptions;

        yield return this.Rotate;

        yield return this.PageSize;

        yield return this.PageOrientation;
    }
}
