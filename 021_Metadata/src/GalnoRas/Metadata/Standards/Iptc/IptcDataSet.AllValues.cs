using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Iptc
{
    /// <summary>
    /// Represents an IPTC IIM Data Set.
    /// </summary>
    /// <seealso cref="GalnoRas.Metadata.Common.MetadataProperty" />
    public sealed partial class IptcDataSet : MetadataProperty
    {
        /// <summary>
        /// Gets all values of this property.
        /// </summary>
        /// <value>An enumerable collection of all property values.</value>
        public override IEnumerable<PropertyValue> AllValues
        {
            // The getter is lazy and runs again on each enumeration, reading Value at that moment.
            get
            {
                // A null value yields an empty sequence, never a single null.
                if (Value.IsNull())
                { 
                    yield break;
                }
                else if (Value.Type == MetadataPropertyType.PropertyValueArray)
                {
                    // Each array element is yielded as is; elements that are arrays themselves are
                    // not flattened further.
                    foreach (var propertyValue in Value.ToArray<PropertyValue>())
                    {
                        yield return propertyValue;
                    }
                }
                else
                {
                    yield return Value;
                }
            }
        }
    }
}
