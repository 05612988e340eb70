using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Formatting;

namespace GalnoRas.Conversion.Options.Convert
{
    [Serializable]
    public sealed partial class DiagramConvertOptions : CommonConvertOptions<DiagramFileType>
    {
        /// <summary>
        /// The auto-fit flag sits beside the page selection, so changing it alone makes two options
        /// unequal.
        /// </summary>
        protected override IEnumerable<object> GetConvertFormatComponents()
        {
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            yield return AutoFitPageToDrawingContent;
        }
    }
}
