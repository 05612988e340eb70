using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for file types
    /// </summary>
    [Serializable]
    internal sealed class EmptyLoadOptions : LoadOptions
    {
        /// <summary>
        /// Format stays at the base default, FileType.Unknown, because nothing here sets it.
        /// </summary>
        public EmptyLoadOptions()
        {
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Format is the only state, so it is the only equality component.
            yield return Format;
        }
    }
}
