using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Metafiles;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Epub file loading options
    /// </summary>
    [Serializable]
    public sealed partial class EpubLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets comparison equality components.
        /// </summary>
        /// <returns>Return equality components</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Format is the only component, so EPUB load settings of the same format compare
            // equal.
            yield return Format;
        }
    }
}
