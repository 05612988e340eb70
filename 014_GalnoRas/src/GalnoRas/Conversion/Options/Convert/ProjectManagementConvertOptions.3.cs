using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Conversion options for project management storages.
    /// </summary>
    [Serializable]
    public class ProjectManagementConvertOptions : ConvertOptions<ProjectManagementFileType>
    {
        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            // Format is the only value yielded, so project management options with the same format
            // compare as equal.
            yield return Format;
        }
    }
}
