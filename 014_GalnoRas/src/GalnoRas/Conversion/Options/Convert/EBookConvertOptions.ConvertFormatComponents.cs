using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Formatting;

namespace GalnoRas.Conversion.Options.Convert
{
    [Serializable]
    public partial class EBookConvertOptions : CommonConvertOptions<EBookFileType>, IPageSizeConvertOptions, IFallbackPageSizeOptions, IPageOrientationConvertOptions
    {
        /// <summary>
        /// The fallback size and the orientation are compared as well, so each setting that shapes
        /// the output page distinguishes two options.
        /// </summary>
        protected override IEnumerable<object> GetConvertFormatComponents()
        {
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            yield return PageSize;
            yield return FallbackPageSize;
            yield return PageWidth;
            yield return PageHeight;
            yield return PageOrientation;
        }
    }
}
