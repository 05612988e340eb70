using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;

/// <summary>
/// Provides descriptors of the tags.
/// </summary>
internal sealed class TagDescriptorSource2 : RawTagCollection
{
    /// <summary>
    /// Gets a list of descriptors for metadata structure elements.
    /// </summary>
    /// <returns>
    /// Returns a set of <see cref="PropertyDescriptor"/> objects.
    /// </returns>
    public override IEnumerator<PropertyDescriptor> GetEnumerator()
    {
        // Yields two tags by numeric id, then two by name with the same interpreter types; callers
        // see them in this order, each with fresh interpreter instances.
        yield return this.CreateInterpretedTag(1, RawTagType.Long, PropertyAccessLevels.Update, new LevelLabels2());
        yield return this.CreateInterpretedTag(2, RawTagType.Long, PropertyAccessLevels.Update, new ImageResourceTypeNames());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510305452), MetadataPropertyType.Long, PropertyAccessLevels.Update, new LevelLabels2());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510305496), MetadataPropertyType.Long, PropertyAccessLevels.Update, new ImageResourceTypeNames());
    }
}
