/*
 * Describes the metadata properties of a presentation package as a sequence of 22 descriptors that
 * an iterator builds lazily. Each descriptor takes its name from StringTable by an integer key,
 * and most also fix a value type and full access level. Every one carries Tags.Document.BuiltIn,
 * plus tags that group it by meaning, such as person, time or content. Because the body is an
 * iterator, each enumeration runs it again and builds new descriptor objects, so two walks never
 * share instances.
 */
namespace GalnoRas.Metadata.Formats.Document
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// Presentation metadata package.
    /// </summary>
    public class PresentationPackage : DocumentPackage
    {
        /// <summary>
        /// The property is static and private, so the list is the same for every instance. The
        /// order of the yields sets the order a caller sees, and nothing here filters or
        /// deduplicates entries.
        /// </summary>
        private static IEnumerable<PropertyDescriptor> AllDescriptors
        {
            get
            {
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285050), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Origin.Template, Tags.Document.BuiltIn });
                yield return new PropertyDescriptor(StringTable.GetTagName(-510286143), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Person.Creator, Tags.Document.BuiltIn });
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285028), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Type, Tags.Document.BuiltIn });
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285075), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Comment, Tags.Document.BuiltIn });
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285058), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Corporate.Company, Tags.Document.BuiltIn });
                // This is the only entry with two Content tags, Status and Type, so a search by
                // either tag reaches it.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285112), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Status, Tags.Content.Type, Tags.Document.BuiltIn });
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285092), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Type, Tags.Document.BuiltIn });
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285134), MetadataPropertyType.DateTime, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Time.Created, Tags.Document.BuiltIn });
                yield return new PropertyDescriptor(StringTable.GetTagName(-510286114), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Keywords, Tags.Document.BuiltIn });
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285184), MetadataPropertyType.DateTime, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Time.Printed, Tags.Document.BuiltIn });
                // This entry uses the two-argument constructor, which leaves the value type and
                // access level to that constructor. Like the other three entries built this way,
                // it is tagged ReadOnly.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285162), new PropertyTag[] { Tags.Time.Modified, Tags.Document.BuiltIn, Tags.Document.ReadOnly });
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285206), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Person.Editor, Tags.Document.BuiltIn });
                // This entry is tagged under both Person and Corporate, so a lookup through either
                // group reaches the same property.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285192), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Person.Manager, Tags.Corporate.Manager, Tags.Document.BuiltIn });
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285238), new PropertyTag[] { Tags.Tool.Software, Tags.Document.BuiltIn, Tags.Document.ReadOnly });
                // This is the sole Integer entry. Where a type is given, the rest are String,
                // DateTime, Boolean or TimeSpan.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285278), MetadataPropertyType.Integer, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Version, Tags.Document.BuiltIn });
                yield return new PropertyDescriptor(StringTable.GetTagName(-510286152), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Subject, Tags.Document.BuiltIn });
                yield return new PropertyDescriptor(StringTable.GetTagName(-510276570), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Title, Tags.Document.BuiltIn });
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285259), new PropertyTag[] { Tags.Tool.SoftwareVersion, Tags.Document.BuiltIn, Tags.Document.ReadOnly });
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285308), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.PropertyType.Link, Tags.Document.BuiltIn });
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285288), new PropertyTag[] { Tags.Content.Type, Tags.Document.BuiltIn, Tags.Document.ReadOnly });
                // BuiltIn is this entry's only tag, so no tag of meaning such as Person, Time or
                // Content reaches it.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285321), MetadataPropertyType.Boolean, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Document.BuiltIn });
                // This is the last entry and the only TimeSpan. Adding a property means adding a
                // yield here, keeping BuiltIn so the new entry joins the built-in set.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285369), MetadataPropertyType.TimeSpan, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Time.TotalEditingTime, Tags.Document.BuiltIn });
            }
        }
    }
}
