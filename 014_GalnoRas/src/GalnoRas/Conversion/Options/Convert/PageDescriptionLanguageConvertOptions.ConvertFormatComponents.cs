using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Formatting;

namespace GalnoRas.Conversion.Options.Convert
{
    [Serializable]
    public partial class PageDescriptionLanguageConvertOptions : CommonConvertOptions<PageDescriptionLanguageFileType>
    {
        /// <summary>
        /// Width and height are compared along with the page selection and watermark.
        /// </summary>
        protected override IEnumerable<object> GetConvertFormatComponents()
        {
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            yield return Width;
            yield return Height;
        }
    }
}
