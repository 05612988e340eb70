using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert;

using System;

[Serializable]
public sealed partial class DiagramConvertOptions : CommonConvertOptions<DiagramFileType>
{
    public int? AutoFitPageToDrawingContent { get; set; }

    /// <summary>
    /// Same as the common components plus the auto-fit setting, which is compared last.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.Format;

        yield return this.Watermark;

        yield return this.PageNumber;

        yield return this.PagesCount;

        yield return this.Pages;

        yield return this.AutoFitPageToDrawingContent;
    }
}
