using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image;

/// <summary>
/// Represents the root metadata package associated with raw file formats.
/// </summary>
public partial class RawTypePackage : FileTypePackage
{
    /// <summary>
    /// Gets descriptors of all basic metadata properties that the current instance may contain.
    /// </summary>
    /// <returns>An enumerator that supports iteration over all metadata properties descriptors.</returns>
    public override IEnumerable<PropertyDescriptor> GetDescriptors()
    {
        foreach (var property in IteratePropertyDescriptors())
        {
            yield return property;
        }

        // Same byte-order descriptor as the image type package, added after the inherited ones.
        yield return new(StringTable.GetTagName(-510293684), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(ByteOrder)));
    }
}
