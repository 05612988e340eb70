namespace GalnoRas.Conversion.Options.Load
{
    using GalnoRas.Conversion.Contracts;
    using GalnoRas.Conversion.FileTypes;
    using GalnoRas.Conversion.Internal.Logging;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Options for loading CAD documents.
    /// </summary>
    [Serializable]
    public sealed partial class CadLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // CAD load equality covers the format, the layout names, the draw type and colors, and
            // the CTB sources.
            yield return Format;
            yield return LayoutNames;
            yield return DrawType;
            yield return DrawColor;
            yield return BackgroundColor;
            // LayoutNames and CtbSources are each compared as one component, so whether they are
            // equal depends on how those values compare.
            yield return CtbSources;
        }
    }
}
