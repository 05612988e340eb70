/*
 * Yields the single property descriptor of the BMP header package, an integer tagged Bitrate, with
 * Full access instead of the Read level the font entries use.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Represents a BMP image package. 
    /// </summary>
    public sealed partial class BmpHeaderPackage : CustomPackage //@PackageInheritDoc.BinaryWithWrite
    {
        private static IEnumerable<PropertyDescriptor> BmpDescriptorEnumerator()
        {
            yield return new PropertyDescriptor(StringTable.GetTagName(-510296063), MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.PropertyType.Bitrate);
        }
    }
}
