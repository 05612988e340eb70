namespace GalnoRas.Conversion.Options.Load
{
    using GalnoRas.Conversion.Contracts;
    using GalnoRas.Conversion.FileTypes;
    using GalnoRas.Conversion.Internal.Logging;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Options for loading audio documents.
    /// </summary>
    [Serializable]
    public sealed partial class AudioLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Format is the only component, so two audio load options with the same format are
            // equal.
            yield return Format;
        }
    }
}
