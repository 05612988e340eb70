namespace GalnoRas.Metadata.Formats.Document;

using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

/// <summary>
/// Class representing concrete inspection package for presentation documents is the collector of all possible metadata properties defining presentation file.
/// </summary>
public sealed class PresentationInspectionPackage : CustomPackage
{
    public IEnumerable<PropertyDescriptor> GetEnumerator()
    {
        // Both entries are remove-only metadata arrays. The first is tagged hidden data and page,
        // the second user comment and comment.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510285007), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, Tags.Document.HiddenData, Tags.Document.Page);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510287322), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, Tags.Document.UserComment, Tags.Content.Comment);
    }
}
