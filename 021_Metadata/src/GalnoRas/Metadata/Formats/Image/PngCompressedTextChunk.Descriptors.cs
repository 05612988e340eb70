using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image;

/// <summary>
/// Represents the package that contains descriptors of metadata properties related to a <b>zTXt</b> chunk of <b>PNG</b> file format.
/// </summary>
public partial class PngCompressedTextChunk : PngTextChunk
{
    /// <summary>
    /// Gets descriptors of all basic metadata properties that the current instance may contain.
    /// </summary>
    /// <returns>An enumerator that supports iteration over all metadata properties descriptors.</returns>
    public override IEnumerable<PropertyDescriptor> GetDescriptors()
    {
        // Base descriptors are yielded first, so the compression method is always the last entry.
        foreach (var property in EnumerateBaseProperties())
        {
            yield return property;
        }

        // Same name key as the PSD compression descriptor, but read through PngCompressionMethod
        // here.
        yield return new(StringTable.GetTagName(-510276276), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(PngCompressionMethod)));
    }
}
