using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;


namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// File loading options
    /// </summary>
    [Serializable]
    public sealed partial class CadLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets comparison equality components.
        /// </summary>
        /// <returns>Return equality components</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // The format, the width and height, and the chosen layout names must all match for two
            // CAD load settings to be equal.
            yield return Format;
            yield return Width;
            yield return Height;
            yield return LayoutNames;
        }
    }
}
