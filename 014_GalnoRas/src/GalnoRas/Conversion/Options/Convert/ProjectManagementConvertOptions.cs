using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Internal.Logging;
using System;
using System.Collections.Generic;
namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Allows to set options and convert <seealso cref="ProjectManagementFileType">ProjectManagementFileType</seealso> file to output formats.
    /// </summary>
    [Serializable]
    public class ProjectManagementConvertOptions : ConvertOptions<ProjectManagementFileType>
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Format is the only component, so any two project management options with the same
            // target format are equal.
            yield return Format;
        }
    }
}
