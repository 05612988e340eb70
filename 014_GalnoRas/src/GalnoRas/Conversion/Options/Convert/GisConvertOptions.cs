using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Provides options to configure conversion behavior for GIS files.
    /// </summary>
    [Serializable]
    public class GisConvertOptions : ConvertOptions<GisFileType>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GisConvertOptions"/> class.
        /// </summary>
        public GisConvertOptions()
        {
            // KML is the default target when the caller does not pick a format.
            Format = GisFileType.Kml;
        }

        /// <summary>
        /// Returns the components that make up equality comparisons for the current instance.
        /// </summary>
        /// <returns>An enumeration of the components used in equality comparisons.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // No GIS-specific settings exist here, so equality depends only on the base
            // components.
            foreach (var component in base.GetEqualityComponents())
                yield return component;
        }
    }
}
