using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Formatting;

namespace GalnoRas.Conversion.Options.Convert
{
    public sealed partial class NoConvertOptions : ConvertOptions<FileType>
    {
        /// <summary>
        /// Only the format is compared, because no other settings exist here.
        /// </summary>
        protected override IEnumerable<object> GetConvertFormatComponents()
        {
            yield return Format;
        }
    }
}
