using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Caching;
using GalnoRas.Conversion.FileTypes;
using Document = ZenbeMex.Document;

namespace GalnoRas.Conversion.Options.Convert
{
    [Serializable]
    internal sealed class NullConvertOptions : ConvertOptions<FileType>
    {
        /// <summary>
        /// Format is Unknown, so these options never match a real file type.
        /// </summary>
        public NullConvertOptions()
        {
            Format = FileType.Unknown;
        }

        /// <summary>
        /// Format is the only value, so any two instances compare equal.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
        }
    }
}
