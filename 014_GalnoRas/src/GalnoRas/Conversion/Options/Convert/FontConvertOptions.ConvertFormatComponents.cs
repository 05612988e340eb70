using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Formatting;

namespace GalnoRas.Conversion.Options.Convert
{
    [Serializable]
    public partial class FontConvertOptions : ConvertOptions<FontFileType>
    {
        /// <summary>
        /// Only the target format is compared, so font options with the same format are equal.
        /// </summary>
        protected override IEnumerable<object> GetConvertFormatComponents()
        {
            yield return Format;
        }
    }
}
