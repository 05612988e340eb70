using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Conversion options for markup storages.
    /// </summary>
    [Serializable]
    public partial class MarkupConvertOptions : CommonConvertOptions<MarkupFileType>
    {
        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            // UsePdf, the fixed-layout pair and Zoom are markup-specific; the five values above
            // are shared with the other common option classes.
            yield return UsePdf;
            yield return FixedLayout;
            yield return FixedLayoutShowBorders;
            yield return Zoom;
        }
    }
}
