using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Image;

/// <summary>
/// Represents the package that contains descriptors of metadata properties related to <b>tEXt</b> chunk of <b>PNG</b> file format.
/// </summary>
public class PngTextChunk : CustomPackage
{
    /// <summary>
    /// Gets descriptors of all basic metadata properties that the current instance may contain.
    /// </summary>
    /// <returns>An enumerator that supports iteration over all metadata properties descriptors.</returns>
    public override IEnumerable<PropertyDescriptor> GetDescriptors()
    {
        // Every keyword in this chunk is a read-only string; the tags let callers find values by
        // meaning instead of by keyword.
        yield return new(StringTable.GetTagName(-510282983), MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Content.Title);
        yield return new(StringTable.GetTagName(-510287269), MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Person.Creator);
        yield return new(StringTable.GetTagName(-510294390), MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Content.Description);
        // The MPEG package uses this name key as a Boolean, so one name can carry different types
        // in different packages.
        yield return new(StringTable.GetTagName(-510292577), MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Legal.Copyright);
        // Typed as a string, not DateTime, so the descriptor implies no date parsing.
        yield return new(StringTable.GetTagName(-510292625), MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Time.IntellectualContentCreated);
        yield return new(StringTable.GetTagName(-510294645), MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Tool.Software);
        yield return new(StringTable.GetTagName(-510292669), MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Legal.UsageTerms);
        yield return new(StringTable.GetTagName(-510292654), MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Tool.Hardware);
        yield return new(StringTable.GetTagName(-510276465), MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Content.Comment);
    }
}
