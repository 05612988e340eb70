/*
 * Lazily yields the raw tag descriptors: an interpreted DWord tag with id 1, then a Long property,
 * both updatable and both given a fresh PageTextTableTwo on each enumeration.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Tagging;
using System;
using System.Collections.Generic;

internal sealed class TagCollection : RawTagCollection
{
    /// <summary>
    /// Iterator of metadata property descriptor objects containing raw tag metadata properties.
    /// </summary>
    public override IEnumerator<PropertyDescriptor> GetEnumerator()
    {
        yield return CreateInterpretedTag(1u, RawTagType.DWord,
            PropertyAccessLevels.Update, new PageTextTableTwo(), Array.Empty<PropertyTag>());

        // The property name is looked up in the string table by numeric key.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510296095), MetadataPropertyType.Long,
            PropertyAccessLevels.Update, new PageTextTableTwo());
    }
}
