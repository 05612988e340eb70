using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Webp output format specific options.
    /// </summary>
    [Serializable]
    public sealed partial class WebpOptions : ValueObject
    {
        /// <summary>
        /// Gets comparison equality components.
        /// </summary>
        /// <returns>Return equality components</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Both settings count: the same Lossless value with a different Quality still makes
            // two instances unequal.
            yield return Lossless;
            yield return Quality;
        }
    }
}
