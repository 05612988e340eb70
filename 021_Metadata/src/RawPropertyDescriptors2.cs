/*
 * Yields five property descriptors in a fixed order, each time it is enumerated: tags 0x101 and
 * 0x100 as interpreted measure values, 0x102 as a plain short, and 0x103 and 0x106 interpreted
 * through their own name tables. All five have full access.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;

internal sealed class RawPropertyDescriptors2 : RawTagCollection
{
    public override IEnumerator<PropertyDescriptor> GetEnumerator()
    {
        yield return this.CreateDefaultInterpretedTag(0x101, RawTagType.Short, PropertyAccessLevels.Full, Tags.PropertyType.Measure);
        yield return this.CreateDefaultInterpretedTag(0x100, RawTagType.Short, PropertyAccessLevels.Full, Tags.PropertyType.Measure);
        yield return this.CreatePlainTag(0x102, RawTagType.Short, PropertyAccessLevels.Full);
        yield return this.CreateInterpretedTag(0x103, RawTagType.Short, PropertyAccessLevels.Full, new TiffCodeNames());
        yield return this.CreateInterpretedTag(0x106, RawTagType.Short, PropertyAccessLevels.Full, new TiffCompressionNames());
    }
}
