/*
 * Lists the DICOM package's three property descriptors, each a byte array with Full access and a
 * Color tag, so a search by that tag returns all three.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Represents a DICOM image package.
    /// </summary>
    public sealed class DicomPackage : CustomPackage //@PackageInheritDoc.BinaryWithWrite
    {
        /// <summary>
        /// Static iterator: each enumeration builds three new descriptors in this order.
        /// </summary>
        private static IEnumerable<PropertyDescriptor> DicomDescriptorEnumerator()
        {
            // The three entries differ only in the string-table key that supplies their name.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294113), MetadataPropertyType.ByteArray, PropertyAccessLevels.Full, Tags.PropertyType.Color);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294163), MetadataPropertyType.ByteArray, PropertyAccessLevels.Full, Tags.PropertyType.Color);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510294148), MetadataPropertyType.ByteArray, PropertyAccessLevels.Full, Tags.PropertyType.Color);
        }
    }
}
