using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Formatting;

namespace GalnoRas.Conversion.Options.Convert
{
    [Serializable]
    public partial class FinanceConvertOptions : ConvertOptions<FinanceFileType>, IPagedConvertOptions
    {
        /// <summary>
        /// Only the format and page range matter here; no size or watermark settings take part.
        /// </summary>
        protected override IEnumerable<object> GetConvertFormatComponents()
        {
            yield return Format;
            yield return PageNumber;
            yield return PagesCount;
        }
    }
}
