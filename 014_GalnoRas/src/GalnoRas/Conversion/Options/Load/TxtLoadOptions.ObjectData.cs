using System.Text;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Set of options used in text file loading.
    /// </summary>
    [System.Serializable(), ]
    public sealed partial class TxtLoadOptions : LoadOptions
    {
        /// <summary>Stores object data in serialized form</summary>
        public global::System.Collections.Generic.IEnumerable<object> GetObjectData()
        {
            // Encoding comes last, so two instances differing only in encoding match at every
            // earlier position.
            yield return Format;
            yield return DetectNumberingWithWhitespaces;
            yield return TrailingSpacesOptions;
            yield return LeadingSpacesOptions;
            yield return Encoding;
        }
    }
}
