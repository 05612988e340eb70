using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Image;

/// <summary>
/// Represents the layer of <b>PSD</b> file format.
/// </summary>
public sealed class PsdLayer : CustomPackage
{
    /// <summary>
    /// Gets descriptors of all basic metadata properties that the current instance may contain.
    /// </summary>
    /// <returns>An enumerator that supports iteration over all metadata properties descriptors.</returns>
    public override IEnumerable<PropertyDescriptor> GetDescriptors()
    {
        // The interpreter turns the raw integer into PsdLayerFlags names.
        yield return new(StringTable.GetTagName(-510276442), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(PsdLayerFlags)));
        // Tagged as Bitrate, so searches by that tag also match this layer value.
        yield return new(StringTable.GetTagName(-510296063), MetadataPropertyType.Integer, PropertyAccessLevels.Read, Tags.PropertyType.Bitrate);
    }
}
