using System.Collections.Generic;
using System.Text;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Set of options that are used in vCard contact loading.
    /// </summary>
    [System.Serializable(), ]
    public sealed partial class VcfLoadOptions : LoadOptions
    {
        /// <summary>
        /// Stores object data in serialized form
        /// </summary>
        public IEnumerable<object> GetObjectData()
        {
            // Format and Encoding are the only values, so instances with the same pair are treated
            // as equal.
            yield return Format;
            yield return Encoding;
        }
    }
}
