/*
 * Supplies the catalogue of editable spreadsheet document properties by overriding Descriptors in
 * a DocumentPackage subclass. The getter is an iterator that yields 35 PropertyDescriptor objects
 * in a fixed order. Each one combines a name resolved through StringTable.GetTagName from an
 * integer key, a MetadataPropertyType, a PropertyAccessLevels value and one or more tags. Every
 * descriptor carries Tags.Document.BuiltIn, and most are String values with Full access. Nothing
 * is cached, so each enumeration builds fresh descriptor objects and repeats every name lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents properties package for Spreadsheet documents.
    /// </summary>
    public class SpreadsheetPackage : DocumentPackage
    {
        /// <summary>
        /// Gets the properties available for editing.
        /// Property name, property type, property access level, property tags (for external use).
        /// </summary>
        /// <value>Supported properties names and descriptors.</value>
        public override IEnumerable<PropertyDescriptor> Descriptors
        {
            // Because this is an iterator, no descriptor is built until a caller enumerates the
            // property. Stopping early, for example with First(), skips the remaining GetTagName
            // calls, and enumerating twice runs every lookup twice.
            get
            {
                // Each integer below is a key passed to StringTable.GetTagName to get the
                // descriptor's name, so changing or reusing a key changes which name the
                // descriptor gets.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287663), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Content.Language,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287269), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Person.Creator,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287605), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Content.Type,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287322), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Content.Comment,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287596), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Corporate.Company,
                    Tags.Document.BuiltIn);
                // Carries two content tags, Status and Type, plus BuiltIn, so a search by either
                // content tag returns this descriptor.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291408), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Content.Status,
                    Tags.Content.Type,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291452), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Content.Type,
                    Tags.Document.BuiltIn);
                // Creation time is typed DateTime, as are the later Modified and Printed entries,
                // so callers should expect date values rather than strings for these three.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291430), MetadataPropertyType.DateTime, PropertyAccessLevels.Full,
                    Tags.Time.Created,
                    Tags.Document.BuiltIn);
                // This is the only Double entry in the list, and its TotalEditingTime tag
                // separates it from the DateTime entries that share the Time tag group.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291479), MetadataPropertyType.Double, PropertyAccessLevels.Full,
                    Tags.Time.TotalEditingTime,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287305), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.PropertyType.Link,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287349), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Content.Keywords,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291518), MetadataPropertyType.DateTime, PropertyAccessLevels.Full,
                    Tags.Time.Modified,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285608), MetadataPropertyType.DateTime, PropertyAccessLevels.Full,
                    Tags.Time.Printed,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287340), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Person.Editor,
                    Tags.Document.BuiltIn);
                // Tagged under both Person.Manager and Corporate.Manager so that a lookup by
                // either category finds it.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287710), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Person.Manager,
                    Tags.Corporate.Manager,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291498), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Tool.Software,
                    Tags.Document.BuiltIn);
                // Tags.Content.Version also appears on a later descriptor with a different key, so
                // a tag lookup for Content.Version returns two entries.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287382), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Content.Version,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287363), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Content.Subject,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287737), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Origin.Template,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510282983), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Content.Title,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510283097), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Tool.SoftwareVersion,
                    Tags.Document.BuiltIn);
                // This is the second descriptor tagged Content.Version, and it is distinguished
                // from the earlier one only by its name key.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291538), MetadataPropertyType.String, PropertyAccessLevels.Full,
                    Tags.Content.Version,
                    Tags.Document.BuiltIn);
                // This Boolean flag shares Content.Status with the String entry above, so a Status
                // search returns values of two different types.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291523), MetadataPropertyType.Boolean, PropertyAccessLevels.Full,
                    Tags.Content.Status,
                    Tags.Document.BuiltIn);
                // This Boolean entry has no category tag beyond BuiltIn, so a tag search finds it
                // only through the BuiltIn tag.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291567), MetadataPropertyType.Boolean, PropertyAccessLevels.Full,
                    Tags.Document.BuiltIn);
                // This and the six entries after it are Integer values, each tagged
                // Tags.PropertyType.Measure with Full access, and they differ only in their name
                // keys.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291615), MetadataPropertyType.Integer, PropertyAccessLevels.Full,
                    Tags.PropertyType.Measure,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291603), MetadataPropertyType.Integer, PropertyAccessLevels.Full,
                    Tags.PropertyType.Measure,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291588), MetadataPropertyType.Integer, PropertyAccessLevels.Full,
                    Tags.PropertyType.Measure,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291623), MetadataPropertyType.Integer, PropertyAccessLevels.Full,
                    Tags.PropertyType.Measure,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285891), MetadataPropertyType.Integer, PropertyAccessLevels.Full,
                    Tags.PropertyType.Measure,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291675), MetadataPropertyType.Integer, PropertyAccessLevels.Full,
                    Tags.PropertyType.Measure,
                    Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291660), MetadataPropertyType.Integer, PropertyAccessLevels.Full,
                    Tags.PropertyType.Measure,
                    Tags.Document.BuiltIn);

                // Uses the shorter constructor that takes only a name and tags, so no type or
                // access level is given here. Both this entry and the next one are tagged
                // ReadOnly.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291712),
                    Tags.Document.BuiltIn, Tags.Document.ReadOnly);
                // Read access matches the ReadOnly tag, and the value is typed Metadata rather
                // than a scalar type, the only such entry in this list.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291695), MetadataPropertyType.Metadata, PropertyAccessLevels.Read,
                    Tags.Document.BuiltIn, Tags.Document.ReadOnly);
                // The last two entries are Boolean flags with Full access, tagged SharedDoc and
                // HyperlinksChanged respectively.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291731), MetadataPropertyType.Boolean, PropertyAccessLevels.Full,
                    Tags.Content.SharedDoc,
                    Tags.Document.BuiltIn);
                // As the final yield, this ends the sequence, so any descriptor added after it
                // becomes the last item that callers enumerate.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291715), MetadataPropertyType.Boolean, PropertyAccessLevels.Full,
                    Tags.Content.HyperlinksChanged,
                    Tags.Document.BuiltIn);
            }
        }
    }
}
