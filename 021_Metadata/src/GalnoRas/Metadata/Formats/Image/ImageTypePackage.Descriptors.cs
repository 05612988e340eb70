using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Image;

/// <summary>
/// Represents the root metadata package associated with image file formats.
/// </summary>
public partial class ImageTypePackage : FileTypePackage
{
    /// <summary>
    /// Gets descriptors of all basic metadata properties that the current instance may contain.
    /// </summary>
    /// <returns>An enumerator that supports iteration over all metadata properties descriptors.</returns>
    public override IEnumerable<PropertyDescriptor> GetDescriptors()
    {
        // Base descriptors come first, so image-specific ones always follow the shared file-type
        // ones.
        foreach (var property in GetBasePropertyDescriptors())
        {
            yield return property;
        }

        yield return new(StringTable.GetTagName(-510287281), Tags.PropertyType.Measure);
        yield return new(StringTable.GetTagName(-510287236), Tags.PropertyType.Measure);
        // Read-only integer whose value is shown through the ByteOrder enum instead of as a raw
        // number.
        yield return new(StringTable.GetTagName(-510293684), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(ByteOrder)));
    }
}
