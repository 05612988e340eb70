using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Set of options that are used in XML file loading. 
    /// </summary>
    [System.Serializable(), ]
    public sealed partial class XmlLoadOptions : WebLoadOptions
    {
        /// <summary>
        /// Stores object data in serialized form
        /// </summary>
        public new IEnumerable<object> GetObjectData()
        {
            // The base values are flattened one by one, so XmlLoadOptions starts with the same
            // sequence as WebLoadOptions.
            foreach (var item in base.GetObjectData())
            {
                yield return item;
            }
            // UseAsDataSource is appended last, so two XML options differing only in this setting
            // match at every earlier position.
            yield return UseAsDataSource;
        }
    }
}
