using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Formatting;

namespace GalnoRas.Conversion.Options.Convert
{
    [Serializable]
    public partial class CadConvertOptions : ConvertOptions<CadFileType>, IPagedConvertOptions, IPageSizeConvertOptions
    {
        /// <summary>
        /// Page range and both size forms take part in equality, so explicit width and height and a
        /// named size each matter.
        /// </summary>
        protected override IEnumerable<object> GetConvertFormatComponents()
        {
            yield return Format;
            yield return PageNumber;
            yield return PagesCount;
            yield return PageWidth;
            yield return PageHeight;
            yield return PageSize;
        }
    }
}
