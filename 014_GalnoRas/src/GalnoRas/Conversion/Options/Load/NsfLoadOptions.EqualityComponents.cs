/*
 * Supplies the equality components for NSF load options: the owner and owned conversion flags
 * followed by the depth value, yielded in that order.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Metafiles;
using GalnoRas.Conversion.Options.Convert;


namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// File loading options.
    /// </summary>
    [Serializable]
    public sealed partial class NsfLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        /// <summary>
        /// Gets comparison equality components.
        /// </summary>
        /// <returns>Return equality components</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Unlike the CSV options, nothing from the base class is chained in here, so only
            // these three values take part.
            yield return ConvertOwner;
            yield return ConvertOwned;
            yield return Depth;
        }
    }
}
