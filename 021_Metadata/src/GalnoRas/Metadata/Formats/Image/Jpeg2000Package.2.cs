using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Image;

/// <summary>
/// Represents the root metadata package associated with <b>JPEG 2000</b> file format.
/// </summary>
public class Jpeg2000Package : CustomPackage
{
    /// <summary>
    /// Gets descriptors of all basic metadata properties that the current instance may contain.
    /// </summary>
    /// <returns>An enumerator that supports iteration over all metadata properties descriptors.</returns>
    public override IEnumerable<PropertyDescriptor> GetDescriptors()
    {
        // The only descriptor here; it carries just the comment tag, with type and access left to
        // the constructor.
        yield return new(StringTable.GetTagName(-510287322), Tags.Content.Comment);
    }
}
