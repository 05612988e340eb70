/*
 * Builds descriptors for nine built-in PDF document properties, yielded lazily in a fixed order
 * with new objects on every enumeration. Each descriptor joins a name from the string table with a
 * value type, an access level and tags; all of them carry the built-in tag, and the read-only ones
 * add a read-only tag as well.
 */
namespace GalnoRas.Metadata.Formats.Document;

using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

/// <summary>
/// Class representing concrete package for PDF document is the collector of all possible descriptors associated with corresponding property
/// </summary>
public class PdfPackage : DocumentPackage
{
    /// <summary>
    /// Gets all descriptors.
    /// </summary>
    /// <returns>Returns iterator of all descriptors associated with the source document.</returns>
    public IEnumerable<PropertyDescriptor> GetEnumerator()
    {
        // Writable string and date entries get full access, one tag for their meaning and the
        // built-in tag.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510286143), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Person.Creator, Tags.Document.BuiltIn);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510286064), MetadataPropertyType.DateTime, PropertyAccessLevels.Full, Tags.Time.Created, Tags.Document.BuiltIn);
        // This entry and a later one share the software tag and differ only in their names; both
        // allow reading only, and the read-only tag repeats that limit.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510286132), MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Tool.Software, Tags.Document.BuiltIn, Tags.Document.ReadOnly);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510286114), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Keywords, Tags.Document.BuiltIn);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510286107), MetadataPropertyType.DateTime, PropertyAccessLevels.Full, Tags.Time.Modified, Tags.Document.BuiltIn);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510286161), MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Tool.Software, Tags.Document.BuiltIn, Tags.Document.ReadOnly);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510286152), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Subject, Tags.Document.BuiltIn);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510276570), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Title, Tags.Document.BuiltIn);
        // The only Boolean entry has no meaning tag, just the built-in one.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510286089), MetadataPropertyType.Boolean, PropertyAccessLevels.Full, Tags.Document.BuiltIn);
    }
}
