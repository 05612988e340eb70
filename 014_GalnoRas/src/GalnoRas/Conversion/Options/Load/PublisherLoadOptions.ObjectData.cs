using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Set of options that are used in document loading.
    /// </summary>
    [System.Serializable(), ]
    public partial class PublisherLoadOptions : LoadOptions
    {
        /// <summary>
        /// Stores object data in serialized form
        /// </summary>
        public global::System.Collections.Generic.IEnumerable<object> GetObjectData()
        {
            // Format is the only value yielded, so two instances compare equal exactly when their
            // formats match.
            yield return Format;
        }
    }
}
