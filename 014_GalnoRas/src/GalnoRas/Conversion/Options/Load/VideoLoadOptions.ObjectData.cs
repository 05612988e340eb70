using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Set of options that are used in video loading.
    /// </summary>
    [System.Serializable(), ]
    public sealed partial class VideoLoadOptions : LoadOptions
    {
        /// <summary>
        /// Stores object data in serialized form
        /// </summary>
        public global::System.Collections.Generic.IEnumerable<object> GetObjectData()
        {
            // Format is the only value yielded, so instances are distinguished by their format
            // alone.
            yield return Format;
        }
    }
}
