/*
 * Declares, as lazy iterator methods, the read-only property descriptors for an OpenType font
 * package and for its Macintosh and Unicode name records. Each descriptor pairs a name looked up
 * in StringTable with a value type, Read access, and either a tag or an EnumValueInterpreter4 that
 * presents a raw integer through a named enum type. Both name-record methods first pass through
 * every descriptor from EnumerateBaseDescriptors and then append their own, so the shared
 * properties always come before the platform-specific ones. Because these are iterators, nothing
 * is built until a caller enumerates, and each enumeration constructs new descriptor objects.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Font
{
    /// <summary>
    /// Represents OpenType font.
    /// </summary>
    public class OpenTypeFont : CustomPackage //@PackageInheritDoc.Full
    {
        /// <summary>
        /// Static, so it needs no font instance, and it yields nine descriptors in a fixed order.
        /// </summary>
        private static IEnumerable<PropertyDescriptor> OpenTypeFontPropertyDescriptors()
        {
            // The two timestamps are typed DateTime and carry Tags.Time tags, so tag-based lookups
            // can reach them.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295485), MetadataPropertyType.DateTime, PropertyAccessLevels.Read, Tags.Time.Created);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295475), MetadataPropertyType.DateTime, PropertyAccessLevels.Read, Tags.Time.Modified);
            // From here on, each entry stores an integer read from the font and supplies an
            // EnumValueInterpreter4 over the listed enum type instead of a tag; the entries differ
            // only in name key and enum.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295458), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(OpenTypeVersion)));
            yield return new PropertyDescriptor(StringTable.GetTagName(-510276442), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(OpenTypeFlags)));
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295508), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(OpenTypeStyles)));
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295491), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(OpenTypeDirectionHint)));
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295531), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(OpenTypeWeight)));
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295575), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(OpenTypeWidth)));
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295554), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(OpenTypeLicensingRights)));
        }
    }

    /// <summary>
    /// Represents a Apple Macintosh specific name record of font.
    /// </summary>
    public partial class OpenTypeMacintoshNameRecord : OpenTypeBaseNameRecord //@PackageInheritDoc.PartialWOMethods
    {
        /// <summary>
        /// Unlike the font method this is an instance method, because it calls
        /// EnumerateBaseDescriptors on this record.
        /// </summary>
        private IEnumerable<PropertyDescriptor> MacintoshNameRecordPropertyDescriptors()
        {
            // Base descriptors are passed through unchanged and first, so any consumer relying on
            // order sees them ahead of the Macintosh entries.
            foreach (var id in EnumerateBaseDescriptors())
                yield return id;

            // Encoding and language are both integers, each read through its own
            // Macintosh-specific enum interpreter.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295783), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(OpenTypeMacintoshEncoding)));
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295821), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(OpenTypeMacintoshLanguage)));
        }
    }

    /// <summary>
    /// Represents a Unicode specific name record of font.
    /// </summary>
    public partial class OpenTypeUnicodeNameRecord : OpenTypeBaseNameRecord //@PackageInheritDoc.PartialWOMethods
    {
        /// <summary>
        /// Builds the same base-first sequence as the Macintosh record, but adds only one
        /// descriptor of its own.
        /// </summary>
        private IEnumerable<PropertyDescriptor> UnicodeDescriptorEnumerator()
        {
            foreach (var id in EnumerateBaseDescriptors())
                yield return id;

            // Encoding is the only Unicode-specific entry; no language descriptor follows, in
            // contrast to the Macintosh record.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295937), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(OpenTypeUnicodeEncoding)));
        }
    }
}
