/*
 * Lists the fixed set of property descriptors that a diagram document's properties package
 * exposes. EnumerateProperties is an iterator that yields descriptors in declaration order. Each
 * descriptor pairs a name looked up from StringTable by a numeric key with a value type, full
 * access and one or more category tags. Every descriptor also carries the built-in document tag.
 * Because each item is built inside the iterator, every new enumeration constructs fresh
 * descriptor objects and repeats the name lookups.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents Diagram document properties package.
    /// </summary>
    public class DiagramPackage : DocumentPackage
    {
        /// <summary>
        /// Iterates over available package property descriptors.
        /// </summary>
        protected override IEnumerable<PropertyDescriptor> EnumerateProperties()
        {
            // The access level is Full on every descriptor, and the value type is String except
            // for the thumbnail and the four date entries further down.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287551), MetadataPropertyType.String,
                PropertyAccessLevels.Full,
                Tags.Content.Title,
                Tags.Document.BuiltIn);
            // This descriptor and the next one carry the same software-version tag, so their tags
            // cannot tell them apart; only their name keys differ.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287532), MetadataPropertyType.String,
                PropertyAccessLevels.Full,
                Tags.Tool.SoftwareVersion,
                Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287565), MetadataPropertyType.String,
                PropertyAccessLevels.Full,
                Tags.Tool.SoftwareVersion,
                Tags.Document.BuiltIn);
            // Tagged as the content type, which is a different category from the file-format
            // handling of the package itself.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287605), MetadataPropertyType.String,
                PropertyAccessLevels.Full,
                Tags.Content.Type,
                Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287596), MetadataPropertyType.String,
                PropertyAccessLevels.Full,
                Tags.Corporate.Company,
                Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287642), MetadataPropertyType.String,
                PropertyAccessLevels.Full,
                Tags.Person.Creator,
                Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287632), MetadataPropertyType.String,
                PropertyAccessLevels.Full,
                Tags.Content.Description,
                Tags.Document.BuiltIn);
            // Classified under the property-type link tag rather than a content category, and its
            // value is a plain string.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287619), MetadataPropertyType.String,
                PropertyAccessLevels.Full,
                Tags.PropertyType.Link,
                Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287349), MetadataPropertyType.String,
                PropertyAccessLevels.Full,
                Tags.Content.Keywords,
                Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287663), MetadataPropertyType.String,
                PropertyAccessLevels.Full,
                Tags.Content.Language,
                Tags.Document.BuiltIn);
            // Carries both the person and corporate manager tags, so it matches a lookup in either
            // category.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287710), MetadataPropertyType.String,
                PropertyAccessLevels.Full,
                Tags.Person.Manager, Tags.Corporate.Manager,
                Tags.Document.BuiltIn);
            // This is the only descriptor typed as a byte array, so the thumbnail is held as raw
            // bytes rather than text.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287700), MetadataPropertyType.ByteArray,
                PropertyAccessLevels.Full,
                Tags.Content.Thumbnail,
                Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287363), MetadataPropertyType.String,
                PropertyAccessLevels.Full,
                Tags.Content.Subject,
                Tags.Document.BuiltIn);
            // Tagged with the origin template category, which links the document to the template
            // it was based on.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287737), MetadataPropertyType.String,
                PropertyAccessLevels.Full,
                Tags.Origin.Template,
                Tags.Document.BuiltIn);
            // Dates
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287728), MetadataPropertyType.DateTime,
                PropertyAccessLevels.Full,
                Tags.Time.Created,
                Tags.Document.BuiltIn);
            // This descriptor and the one two entries below both carry the modified-time tag with
            // a DateTime value, and only their name keys differ.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287770), MetadataPropertyType.DateTime,
                PropertyAccessLevels.Full,
                Tags.Time.Modified,
                Tags.Document.BuiltIn);
            // Tagged as the printed time; like the other dates, it is typed DateTime rather than
            // String.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287755), MetadataPropertyType.DateTime,
                PropertyAccessLevels.Full,
                Tags.Time.Printed,
                Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287797), MetadataPropertyType.DateTime,
                PropertyAccessLevels.Full,
                Tags.Time.Modified,
                Tags.Document.BuiltIn);
            // Final descriptor, a string tagged as the content title like the first entry, but
            // looked up under a different name key.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510282983), MetadataPropertyType.String,
                PropertyAccessLevels.Full,
                Tags.Content.Title,
                Tags.Document.BuiltIn);
        }
    }
}
