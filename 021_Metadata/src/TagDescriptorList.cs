/*
 * Lists property descriptors for a fixed set of raw tags as a lazy iterator: first eleven tags
 * addressed by numeric id, then eleven descriptors addressed by name. Each id-based entry is
 * paired with a name-based entry that uses the same interpreter type, and the pairs appear in the
 * same order in both blocks. Because the body is an iterator, each enumeration builds new
 * descriptor and interpreter objects; nothing is cached or shared between passes. Consumers always
 * receive every id-based entry before any name-based one.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Tagging;

/// <summary>
/// Implements iteration over tiff tags and property descriptors.
/// </summary>
internal sealed class TagDescriptorList : RawTagCollection
{
    /// <exclude />
    /// <summary>
    /// Returns an enumerator that iterates through the Property Descriptors.
    /// </summary>
    /// <returns>
    /// An enumerator that can be used to iterate through the Property Descriptors.
    /// </returns>
    public override IEnumerator<PropertyDescriptor> GetEnumerator()
    {
        // Every id-based entry is read as a Short with update access. The ids ascend from 3 to 61
        // with gaps, so reordering these lines changes the order in which consumers receive them.
        yield return CreateInterpretedTag(3u, GalnoRas.Metadata.Formats.Raw.RawTagType.Short, PropertyAccessLevels.Update, new vm());
        yield return CreateInterpretedTag(6u, GalnoRas.Metadata.Formats.Raw.RawTagType.Short, PropertyAccessLevels.Update, new TagNameTable6());
        yield return CreateInterpretedTag(7u, GalnoRas.Metadata.Formats.Raw.RawTagType.Short, PropertyAccessLevels.Update, new aoy());
        yield return CreateInterpretedTag(8u, GalnoRas.Metadata.Formats.Raw.RawTagType.Short, PropertyAccessLevels.Update, new StatusMessageTable());
        yield return CreateInterpretedTag(9u, GalnoRas.Metadata.Formats.Raw.RawTagType.Short, PropertyAccessLevels.Update, new om());
        yield return CreateInterpretedTag(14u, GalnoRas.Metadata.Formats.Raw.RawTagType.Short, PropertyAccessLevels.Update, new aoj());
        yield return CreateInterpretedTag(15u, GalnoRas.Metadata.Formats.Raw.RawTagType.Short, PropertyAccessLevels.Update, new fn());
        yield return CreateInterpretedTag(19u, GalnoRas.Metadata.Formats.Raw.RawTagType.Short, PropertyAccessLevels.Update, new ShortLabelTable());
        yield return CreateInterpretedTag(23u, GalnoRas.Metadata.Formats.Raw.RawTagType.Short, PropertyAccessLevels.Update, new ThreeStateLabelTable());
        yield return CreateInterpretedTag(25u, GalnoRas.Metadata.Formats.Raw.RawTagType.Short, PropertyAccessLevels.Update, new aer());
        yield return CreateInterpretedTag(61u, GalnoRas.Metadata.Formats.Raw.RawTagType.Short, PropertyAccessLevels.Update, new ImageTagNameMap());

        // This block mirrors the one above position by position, using the same interpreter types,
        // but exposes the values as Integer instead of Short. The names come from string table
        // keys, so when a tag is added or removed, both blocks must be updated together to stay
        // aligned.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303454), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new vm());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303459), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagNameTable6());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303503), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new aoy());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303552), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StatusMessageTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303578), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new om());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303644), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new aoj());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303623), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new fn());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303707), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ShortLabelTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303764), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ThreeStateLabelTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303806), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new aer());
        // This is the last yield, so each full pass produces 22 descriptors before the enumerator
        // reports that there are no more items.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303782), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ImageTagNameMap());
    }
}
