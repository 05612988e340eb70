/*
 * Yields descriptors for four note page properties, two strings and two dates, all with full
 * access and one tag each.
 */
namespace GalnoRas.Metadata.Formats.Document;

using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

public class NotePage : CustomPackage
{
    public IEnumerable<PropertyDescriptor> GetEnumerator()
    {
        // Each descriptor joins a string-table name with a value type, full access and a tag
        // giving its meaning: creator, title, creation time, then modification time.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510285943), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Person.Creator);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510285928), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Title);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510285976), MetadataPropertyType.DateTime, PropertyAccessLevels.Full, Tags.Time.Created);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510286015), MetadataPropertyType.DateTime, PropertyAccessLevels.Full, Tags.Time.Modified);
    }
}
