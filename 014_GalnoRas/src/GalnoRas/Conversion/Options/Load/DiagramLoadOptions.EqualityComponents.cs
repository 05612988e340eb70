using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Metafiles;
using GalnoRas.Conversion.Options.Convert;


namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// File loading options
    /// </summary>
    [Serializable]
    public sealed partial class DiagramLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets comparison equality components.
        /// </summary>
        /// <returns>Return equality components</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Two diagram load settings are equal only when both the format and the default font
            // match.
            yield return Format;
            yield return DefaultFont;
        }
    }
}
