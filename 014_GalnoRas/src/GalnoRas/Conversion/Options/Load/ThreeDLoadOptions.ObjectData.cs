using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Set of options that are used in 3D documents loading.
    /// </summary>
    [System.Serializable(), ]
    public partial class ThreeDLoadOptions : LoadOptions
    {
        /// <summary>
        /// Stores object data in serialized form
        /// </summary>
        public global::System.Collections.Generic.IEnumerable<object> GetObjectData()
        {
            // Only the format takes part, so two instances with the same format cannot be told
            // apart here.
            yield return Format;
        }
    }
}
