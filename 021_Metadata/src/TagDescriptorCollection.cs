/*
 * Lazily yields three raw tag descriptors in the order 257, 256, 259, each a Short with full
 * access; the first two are default-interpreted measures, and every enumeration creates fresh
 * descriptors.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Tagging;

internal sealed class TagDescriptorCollection : RawTagCollection
{
    public override IEnumerator<PropertyDescriptor> GetEnumerator()
    {
        yield return CreateDefaultInterpretedTag(
            257U, // 0x101
            RawTagType.Short,
            PropertyAccessLevels.Full,
            Tags.PropertyType.Measure);

        yield return CreateDefaultInterpretedTag(
            256U, // 0x100
            RawTagType.Short,
            PropertyAccessLevels.Full,
            Tags.PropertyType.Measure);

        // Values of this tag are interpreted through TiffCodeNames, and it has no sub-tags.
        yield return CreateInterpretedTag(
            259U, // 0x103
            RawTagType.Short,
            PropertyAccessLevels.Full,
            new TiffCodeNames(),
            Array.Empty<PropertyTag>());
    }
}
