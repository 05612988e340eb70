using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert;

using System;

/// <summary>
/// Paged finance options sharing the same page-range shape as CAD options.
/// </summary>
[Serializable]
public class FinanceConvertOptions : ConvertOptions<FinanceFileType>, IPagedConvertOptions
{
    public int? PageNumber { get; set; }

    public int? PagesCount { get; set; }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.Format;

        yield return this.PageNumber;

        yield return this.PagesCount;
    }
}
