using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Options class which is being used by GalnoRas.Conversion internally. Blocked from usage by customers.
    /// </summary>
    [Serializable]
    internal sealed class EmptyLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets comparison equality components.
        /// </summary>
        /// <returns>Return equality components</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // No components are yielded, so equality has no value to tell two instances apart.
            yield break;
        }
    }
}
