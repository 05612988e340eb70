/*
 * Declares the fixed catalogue of metadata properties that this package exposes, as an override of
 * the Descriptions member inherited from DocumentPackage. The getter is an iterator that yields
 * one PropertyDescriptor per property. Each descriptor is built from a name looked up in
 * StringTable by a numeric key, a value type, an access level and a set of tags. Every descriptor
 * carries Tags.Document.BuiltIn; the earlier entries also add a category tag, while the trailing
 * read-only entries carry no other tag. No state is kept between calls.
 */
namespace GalnoRas.Metadata.Formats.Document
{
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// Represents Microsoft Project package.
    /// </summary>
    public sealed class ProjectManagementPackage : DocumentPackage
    {
        /// <summary>
        /// Gets property descriptions.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Descriptions 
        { 
            // This getter uses yield return, so nothing runs until a caller enumerates the result.
            // Each new enumeration calls StringTable.GetTagName again and constructs fresh
            // descriptor objects, so a caller that walks the list repeatedly may want to keep its
            // own copy. A full pass yields 33 descriptors: 16 with Full access and 17 with Read
            // access.
            get
            {
                // The first fourteen entries all use PropertyAccessLevels.Full and pair a value
                // type with one category tag plus BuiltIn.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287269), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Person.Creator, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287605), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Type, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287322), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Comment, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287596), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Corporate.Company, Tags.Document.BuiltIn);
                // Value types differ per entry. This one is DateTime, so values paired with it are
                // dates rather than text.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285461), MetadataPropertyType.DateTime, PropertyAccessLevels.Full, Tags.Time.Created, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287305), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.PropertyType.Link, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287349), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Keywords, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285448), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Person.Editor, Tags.Document.BuiltIn);
                // Declared as Integer, so this version value is a whole number, not dotted text.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285489), MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.Content.Version, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287363), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Subject, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510282983), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Title, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287737), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Origin.Template, Tags.Document.BuiltIn);
                // This descriptor takes two category tags, person manager and corporate manager,
                // so it belongs to both tag groups.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510287710), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Person.Manager, Tags.Corporate.Manager, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285561), MetadataPropertyType.DateTime, PropertyAccessLevels.Full, Tags.Time.Modified, Tags.Document.BuiltIn);
                // From here on, some entries use PropertyAccessLevels.Read rather than Full.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285545), MetadataPropertyType.Integer, PropertyAccessLevels.Read, Tags.Tool.SoftwareVersion, Tags.Document.BuiltIn);
                // Shares Tags.PropertyType.Identifier with the Guid entry below. The two differ in
                // value type and access level, so anything selecting descriptors by this tag gets
                // both.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285595), MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.PropertyType.Identifier, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285608), MetadataPropertyType.DateTime, PropertyAccessLevels.Full, Tags.Time.Printed, Tags.Document.BuiltIn);
                // Unlike the string identifier above, this Guid-typed identifier has Full access.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510283848), MetadataPropertyType.Guid, PropertyAccessLevels.Full, Tags.PropertyType.Identifier, Tags.Document.BuiltIn);
                // The remaining fifteen entries all use Read access and carry only the BuiltIn
                // tag, so no category tag groups them.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285581), MetadataPropertyType.DateTime, PropertyAccessLevels.Read, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285626), MetadataPropertyType.DateTime, PropertyAccessLevels.Read, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285635), MetadataPropertyType.DateTime, PropertyAccessLevels.Read, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285785), MetadataPropertyType.DateTime, PropertyAccessLevels.Read, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285814), MetadataPropertyType.DateTime, PropertyAccessLevels.Read, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510285799), MetadataPropertyType.DateTime, PropertyAccessLevels.Read, Tags.Document.BuiltIn);
                // This is the only String entry in the read-only tail. Its neighbours are
                // DateTime, and the last six entries are Boolean.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510283786), MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510283825), MetadataPropertyType.DateTime, PropertyAccessLevels.Read, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510283872), MetadataPropertyType.DateTime, PropertyAccessLevels.Read, Tags.Document.BuiltIn);
                // The last six descriptors are Boolean flags, also Read-only and tagged only as
                // built-in.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510284022), MetadataPropertyType.Boolean, PropertyAccessLevels.Read, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510284119), MetadataPropertyType.Boolean, PropertyAccessLevels.Read, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510284167), MetadataPropertyType.Boolean, PropertyAccessLevels.Read, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510284403), MetadataPropertyType.Boolean, PropertyAccessLevels.Read, Tags.Document.BuiltIn);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510284433), MetadataPropertyType.Boolean, PropertyAccessLevels.Read, Tags.Document.BuiltIn);
                // This is the final entry, so the iterator completes after yielding it and
                // enumeration stops.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510284639), MetadataPropertyType.Boolean, PropertyAccessLevels.Read, Tags.Document.BuiltIn);
            }
        }
    }
}
