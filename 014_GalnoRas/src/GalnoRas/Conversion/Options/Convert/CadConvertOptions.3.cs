using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert;

using System;

/// <summary>
/// Paged CAD options: PageNumber and PagesCount select a page range.
/// </summary>
[Serializable]
public class CadConvertOptions : ConvertOptions<CadFileType>, IPagedConvertOptions
{
    public int? PageNumber { get; set; }

    public int? PagesCount { get; set; }

    /// <summary>
    /// Page range takes part in equality, so differing ranges are distinct options.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.Format;

        yield return this.PageNumber;

        yield return this.PagesCount;
    }
}
