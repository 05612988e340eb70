using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Formatting;

namespace GalnoRas.Conversion.Options.Convert
{
    public partial class CompressionConvertOptions : ConvertOptions<CompressionFileType>
    {
        /// <summary>
        /// The password is part of equality, so the same format with different passwords gives
        /// unequal options.
        /// </summary>
        protected override IEnumerable<object> GetConvertFormatComponents()
        {
            yield return Format;
            yield return Password;
        }
    }
}
