/*
 * Holds the tag-directory item of a binary layout, the metadata catalog that maps tag ids and
 * names to value interpreters, and two small integer-to-label maps. MetadataEntry owns a
 * TiffTagCollection and reports itself as a directory. When the item moves, it rewrites its own
 * value offset in the stream and shifts the offsets held by its external entries. It can also be
 * hidden, which excludes it. PropertyDescriptorCatalog yields each descriptor lazily, with a fresh
 * interpreter object built on every enumeration.
 */
using System.Collections.Generic;

using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;

internal sealed class MetadataEntry : IGroupItem, INode
{
    private readonly TiffTagCollection _tags;
    private bool _hidden;

    /// <summary>
    /// The tag collection is kept by reference, so changes made through Tags show up in this entry.
    /// </summary>
    public MetadataEntry(uint offset, uint size, TreeNode2 parent, TiffTagEntry entry, TiffTagCollection tags) : base(offset, size, parent, entry)
    {
        _tags = tags;
    }

    public override ItemState State
    {
        get { return ItemState.Directory; }
    }

    public TiffTagCollection Tags
    {
        get { return _tags; }
    }

    /// <summary>
    /// The count is cast to ushort, so a collection with more than 65535 tags wraps around.
    /// </summary>
    public ushort TagCount
    {
        get { return (ushort)Tags.GetTags().Count; }
    }

    /// <summary>
    /// A hidden entry is always excluded. Otherwise the base class decides.
    /// </summary>
    public override bool IsExcluded
    {
        get
        {
            if (Hidden())
            {
                return true;
            }
            return base.IsExcluded;
        }
    }

    /// <summary>
    /// Getter half of the Hidden pair. The flag starts out false and changes only through the
    /// setter below.
    /// </summary>
    public bool Hidden()
    {
        return _hidden;
    }

    public void Hidden(bool hidden)
    {
        _hidden = hidden;
    }

    /// <summary>
    /// Does nothing unless the item is loaded, because offsets can only be rewritten in a stream
    /// whose entry data has been read.
    /// </summary>
    public override void Relocate(BinaryStreamCodec codec)
    {
        if (IsLoaded)
        {
            // Points this entry's own value offset at its new position before its sub-entries are
            // adjusted.
            TiffValueHelper.WriteValueOffset(GetEntry(), codec, base.CurrentOffset);

            // delta is the distance the item moved. For example, StartOffset 100 and CurrentOffset
            // 160 give 60. A move to an earlier position gives a negative value, which is why the
            // result is cast to int.
            int delta = (int)(base.CurrentOffset - StartOffset());
            foreach (TiffTagEntry entry in Tags.GetTags())
            {
                // Only entries that store their value outside the entry have an offset to adjust.
                // All other entries are left untouched.
                if (entry.IsExternal())
                {
                    uint offset = TiffValueHelper.ReadValueOffset(entry, codec);

                    // Update the relative offsets of the other entries.
                    offset = HashMixer.AddOffset(offset, delta);
                    TiffValueHelper.WriteValueOffset(entry, codec, offset);
                }
            }
        }
    }

    /// <summary>
    /// Formats the owner's name, the tag id, the current offset and the length into one line, using
    /// a format string from the string table.
    /// </summary>
    public override string ToString()
    {
        return string.Format(StringTable.GetTagName(-510299741), GetOwner().GetName(), GetEntry().GetTagId(), base.CurrentOffset, Length);
    }
}

internal sealed class PropertyDescriptorCatalog : RawTagCollection
{
    /// <summary>
    /// Each descriptor is created only when the caller asks for the next one. Every descriptor has
    /// Update access.
    /// </summary>
    public override IEnumerator<PropertyDescriptor> GetEnumerator()
    {
        // Numeric tags come first. Each is stored as a byte and decoded by the interpreter given
        // to it.
        yield return CreateInterpretedTag(0u, RawTagType.Byte, PropertyAccessLevels.Update, new NumberNameTable());
        yield return CreateInterpretedTag(1u, RawTagType.Byte, PropertyAccessLevels.Update, new IntegerStringTable());
        yield return CreateInterpretedTag(2u, RawTagType.Byte, PropertyAccessLevels.Update, new TextTableTwo());
        yield return CreateInterpretedTag(3u, RawTagType.Byte, PropertyAccessLevels.Update, new FirstLabelMap2());
        yield return CreateInterpretedTag(4u, RawTagType.Byte, PropertyAccessLevels.Update, new CodeNameTable());
        yield return CreateInterpretedTag(5u, RawTagType.Byte, PropertyAccessLevels.Update, new LabelTableOne());
        yield return CreateInterpretedTag(6u, RawTagType.Byte, PropertyAccessLevels.Update, new IndexedNameTable());
        yield return CreateInterpretedTag(7u, RawTagType.Byte, PropertyAccessLevels.Update, new StringTableB());
        yield return CreateInterpretedTag(8u, RawTagType.Byte, PropertyAccessLevels.Update, new ValueNameTable());
        yield return CreateInterpretedTag(9u, RawTagType.Byte, PropertyAccessLevels.Update, new FirstLabelMap());
        yield return CreateInterpretedTag(10u, RawTagType.Byte, PropertyAccessLevels.Update, new LabelTableTwo());
        yield return CreateInterpretedTag(11u, RawTagType.Byte, PropertyAccessLevels.Update, new StatusMessages3());
        yield return CreateInterpretedTag(12u, RawTagType.Byte, PropertyAccessLevels.Update, new ZeroOneNameTable2());
        yield return CreateInterpretedTag(13u, RawTagType.Byte, PropertyAccessLevels.Update, new FormatNameMap());
        yield return CreateInterpretedTag(14u, RawTagType.Byte, PropertyAccessLevels.Update, new TagNameTable());
        yield return CreateInterpretedTag(15u, RawTagType.Byte, PropertyAccessLevels.Update, new NameTableA());
        yield return CreateInterpretedTag(16u, RawTagType.Byte, PropertyAccessLevels.Update, new IntegerLabelTable());
        yield return CreateInterpretedTag(17u, RawTagType.Byte, PropertyAccessLevels.Update, new IntLabelCatalog());
        yield return CreateInterpretedTag(18u, RawTagType.Byte, PropertyAccessLevels.Update, new StateNameTable());
        yield return CreateInterpretedTag(19u, RawTagType.Byte, PropertyAccessLevels.Update, new FlagNameTable());
        yield return CreateInterpretedTag(19u, RawTagType.Byte, PropertyAccessLevels.Update, new FlagNameTable());
        yield return CreateInterpretedTag(21u, RawTagType.Byte, PropertyAccessLevels.Update, new IntKeyNameMap());
        yield return CreateInterpretedTag(20u, RawTagType.Byte, PropertyAccessLevels.Update, new MessageTableA());
        // Named descriptors come next. Each is typed Integer and uses the same interpreter type,
        // in the same order, as the numeric tag at the matching position above.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510304104), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new NumberNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510304141), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new IntegerStringTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510304175), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TextTableTwo());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510304212), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new FirstLabelMap2());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510304252), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new CodeNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510304227), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new LabelTableOne());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302226), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new IndexedNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510297398), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StringTableB());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302264), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ValueNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302248), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new FirstLabelMap());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302284), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new LabelTableTwo());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302318), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StatusMessages3());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302357), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ZeroOneNameTable2());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302344), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new FormatNameMap());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302378), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302415), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new NameTableA());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302456), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new IntegerLabelTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302490), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new IntLabelCatalog());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302526), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StateNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302558), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new FlagNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302558), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new FlagNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302566), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new IntKeyNameMap());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510302533), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new MessageTableA());
    }
}

/// <summary>
/// Labels the values 0 and 1. The static map is built once for the type, when the type is first
/// used.
/// </summary>
internal sealed class IntKeyNameMap : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> _enumMap = new Dictionary<int, string>() {
        { 0, StringTable.GetTagName(-510327541) },
        { 1, StringTable.GetTagName(-510327567) },
    };
}

/// <summary>
/// Another two-entry label map for 0 and 1, with its own strings.
/// </summary>
internal sealed class IntKeyLabelMap : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> _enumMap = new Dictionary<int, string>() {
        { 0, StringTable.GetTagName(-510310054) },
        { 1, StringTable.GetTagName(-510330502) },
    };
}
