using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Image;

/// <summary>
/// Represents the common package for image files recognized as PSD.
/// </summary>
public sealed class PsdPackage : CustomPackage
{
    /// <summary>
    /// Gets descriptors of all basic metadata properties that the current instance may contain.
    /// </summary>
    /// <returns>An enumerator that supports iteration over all metadata properties descriptors.</returns>
    public override IEnumerable<PropertyDescriptor> GetDescriptors()
    {
        // The only descriptor here with both an interpreter and a tag; the Color tag lets tag
        // searches find it.
        yield return new(StringTable.GetTagName(-510292832), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(PsdColorMode)), Tags.PropertyType.Color);
        // Shares its name key with the PNG zTXt compression descriptor but maps to
        // PsdCompressionMethod.
        yield return new(StringTable.GetTagName(-510276276), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(PsdCompressionMethod)));
    }
}
