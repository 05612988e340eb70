namespace GalnoRas.Conversion.Options.Convert
{
    #pragma warning disable 1591
    using GalnoRas.Conversion.Contracts;
    using GalnoRas.Conversion.Internal.ConversionHandlers;
    using GalnoRas.Conversion.Internal.Logging;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Allows to set WEBP export options.
    /// </summary>
    [Serializable]
    public sealed partial class WebpOptions : ValueObject
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Lossless mode and quality together decide equality for WEBP options.
            yield return Lossless;
            yield return Quality;
        }
    }
}
