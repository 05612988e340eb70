using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Formatting;

namespace GalnoRas.Conversion.Options.Convert
{
    [Serializable]
    public partial class AudioConvertOptions : ConvertOptions<AudioFileType>
    {
        /// <summary>
        /// Only the target format matters, so two audio options with the same format are equal.
        /// </summary>
        protected override IEnumerable<object> GetConvertFormatComponents()
        {
            yield return Format;
        }
    }
}
