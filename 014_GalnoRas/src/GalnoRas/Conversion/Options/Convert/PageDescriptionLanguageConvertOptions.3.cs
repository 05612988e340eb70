using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert;

using System;

[Serializable]
public class PageDescriptionLanguageConvertOptions : CommonConvertOptions<PageDescriptionLanguageFileType>
{
    /// <summary>
    /// Uses just the common components; no format-specific settings.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.Format;

        yield return this.Watermark;

        yield return this.PageNumber;

        yield return this.PagesCount;

        yield return this.Pages;
    }
}
