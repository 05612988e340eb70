/*
 * Lists, through a static lazy iterator, the nineteen property descriptors of the DNG image
 * package, all with Full access. Value types vary across String, Double, Integer, Long,
 * IntegerArray and StringArray. Only five entries carry a tag (artist, description, two colour
 * entries and one location entry); the other fourteen are reachable by name only, not through
 * tag-based search. Names come from StringTable keys, and the order of the yields is the order
 * callers see.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Image.Dng
{
    /// <summary>
    /// Represents a DNG image package.
    /// </summary>
    public sealed class DngPackage : CustomPackage //@PackageInheritDoc.BinaryWithWrite
    {
        /// <summary>
        /// Every call starts a new enumeration that builds fresh descriptors; nothing is cached
        /// between calls.
        /// </summary>
        private static IEnumerable<PropertyDescriptor> DngDescriptorEnumerator()
        {
            // Artist and description are strings mapped to the Person and Content tag groups.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510283035), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Person.Artist);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294390), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Description);
            // This entry and the next pass no tag argument, so they carry no tag.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294376), MetadataPropertyType.Double, PropertyAccessLevels.Full);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294423), MetadataPropertyType.String, PropertyAccessLevels.Full);
            // These two Color-tagged entries store the same kind of information as different
            // types, an integer and then a string.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294464), MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.PropertyType.Color);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294442), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.PropertyType.Color);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294482), MetadataPropertyType.Integer, PropertyAccessLevels.Full);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294467), MetadataPropertyType.Integer, PropertyAccessLevels.Full);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294513), MetadataPropertyType.Double, PropertyAccessLevels.Full);
            // The only array-of-integers entry, and the only one tagged Location.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294499), MetadataPropertyType.IntegerArray, PropertyAccessLevels.Full, Tags.PropertyType.Location);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294545), MetadataPropertyType.Integer, PropertyAccessLevels.Full);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294536), MetadataPropertyType.Double, PropertyAccessLevels.Full);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294583), MetadataPropertyType.String, PropertyAccessLevels.Full);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294571), MetadataPropertyType.Integer, PropertyAccessLevels.Full);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294618), MetadataPropertyType.Integer, PropertyAccessLevels.Full);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294602), MetadataPropertyType.Double, PropertyAccessLevels.Full);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294645), MetadataPropertyType.String, PropertyAccessLevels.Full);
            // The only Long entry; a 64-bit type is used here while the other numeric entries are
            // Integer or Double.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294636), MetadataPropertyType.Long, PropertyAccessLevels.Full);
            // The last entry is the only one holding a list of strings.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294684), MetadataPropertyType.StringArray, PropertyAccessLevels.Full);
        }
    }
}
