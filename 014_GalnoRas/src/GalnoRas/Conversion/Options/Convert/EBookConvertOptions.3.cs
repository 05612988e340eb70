using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert;

using System;

/// <summary>
/// E-book options add page size and orientation as free-form strings.
/// </summary>
[Serializable]
public class EBookConvertOptions : CommonConvertOptions<EBookFileType>, IPageSizeConvertOptions, IPageOrientationConvertOptions
{
    public string? PageSize { get; set; }

    public string? PageOrientation { get; set; }

    /// <summary>
    /// Page size and orientation strings are compared by plain string equality.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.Format;

        yield return this.Watermark;

        yield return this.PageNumber;

        yield return this.PagesCount;

        yield return this.Pages;

        yield return this.PageSize;

        yield return this.PageOrientation;
    }
}
