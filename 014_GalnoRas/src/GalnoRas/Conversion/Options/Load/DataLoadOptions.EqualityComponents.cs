using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Data file (.xml, .json, .parquet) conversion options.
    /// </summary>
    [Serializable]
    public partial class DataLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets comparison equality components.
        /// </summary>
        /// <returns>Return equality components</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Format alone decides equality for these load settings.
            yield return Format;
        }
    }
}
