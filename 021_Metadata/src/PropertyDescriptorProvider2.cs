using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;

/// <summary>
/// Internal tag descriptors
/// </summary>
internal sealed class PropertyDescriptorProvider2 : RawTagCollection
{
    /// <summary>
    /// Gets list of property descriptors.
    /// </summary>
    /// <returns>
    /// Properties list.
    /// </returns>
    public override IEnumerator<PropertyDescriptor> GetEnumerator()
    {
        // The descriptors are produced lazily, in this fixed order, on every enumeration. Each one
        // gets its own new KindLabelTable.
        yield return this.CreateInterpretedTag(
            5,
            RawTagType.Short,
            PropertyAccessLevels.Update,
            new KindLabelTable());

        // This descriptor is built directly rather than through CreateInterpretedTag. It has the
        // Update access level, like the first.
        yield return new PropertyDescriptor(
            StringTable.GetTagName(-510305582),
            MetadataPropertyType.Integer,
            PropertyAccessLevels.Update,
            new KindLabelTable());
    }
}
