/*
 * Flattens this data set's value for callers: nothing when the value is null, each element when it
 * holds an array of property values, otherwise the single value itself.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Iptc
{
    /// <summary>
    /// Represents IPTC data set.
    /// </summary>
    public sealed partial class IptcDataSet : MetadataProperty
    {
        internal IEnumerable<PropertyValue> GetPropertyValues()
        {
            if (!Value.IsNullValue())
            {
                if (Value.Type == MetadataPropertyType.PropertyValueArray)
                {
                    foreach (var item in Value.ToArray<PropertyValue>())
                    {
                        yield return item;
                    }
                }
                else
                {
                    // Any non-array value is yielded as the sole item.
                    yield return Value;
                }
            }
        }
    }
}
