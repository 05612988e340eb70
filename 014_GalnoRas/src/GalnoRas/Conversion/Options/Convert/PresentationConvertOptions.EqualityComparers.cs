using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Conversion options for presentation storages.
    /// </summary>
    [Serializable]
    public partial class PresentationConvertOptions : CommonConvertOptions<PresentationFileType>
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
            // Password and Zoom follow the five common values; a differing password alone makes
            // two option sets unequal.
            yield return Password;
            yield return Zoom;
        }
    }
}
