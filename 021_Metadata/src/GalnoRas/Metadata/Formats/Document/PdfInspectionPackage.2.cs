/*
 * Describes five array-valued inspection properties of a PDF file, yielded lazily in a fixed
 * order; every one allows only removal, not reading or editing of single values.
 */
namespace GalnoRas.Metadata.Formats.Document;

using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

/// <summary>
/// Class representing concrete inspection package for PDF document is the collector of all possible metadata properties defining pdf file.
/// </summary>
public sealed class PdfInspectionPackage : CustomPackage
{
    public IEnumerable<PropertyDescriptor> GetEnumerator()
    {
        // The first two entries carry no tag at all, unlike the three that follow, so only their
        // string-table names tell them apart.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510286620), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510286656), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove);
        // The remaining entries are tagged as table of contents, form field and digital signature,
        // each still limited to Remove access.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510286628), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, Tags.Content.TableOfContents);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510286662), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, Tags.Document.Field);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510286701), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, Tags.PropertyType.DigitalSignature);
    }
}
