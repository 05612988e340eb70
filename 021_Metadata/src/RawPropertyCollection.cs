/*
 * Lists the property descriptors for a raw metadata block, each pairing a value interpreter with
 * the Update access level. The first 25 are addressed by numeric tag id with the Short raw type,
 * through the base class's CreateInterpretedTag. The next 25 are built directly, with names from
 * StringTable and the Integer property type. Both groups use the same 25 interpreter types in the
 * same order, so the n-th named descriptor shares its interpreter type with the n-th numeric tag.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;

internal sealed class RawPropertyCollection : RawTagCollection
{
  /// <summary>
  /// As an iterator, this method builds nothing until a caller enumerates, and it creates each
  /// descriptor and interpreter only when that entry is reached. Stopping early skips the rest, and
  /// enumerating twice yields new interpreter instances rather than shared ones.
  /// </summary>
  public override IEnumerator<PropertyDescriptor> GetEnumerator()
  {
    // Numeric tag ids rise but are not contiguous, so a tag's position in this sequence is not its
    // id minus one: tag 3 is second because id 2 has no entry.
    yield return this.CreateInterpretedTag(1U, RawTagType.Short, PropertyAccessLevels.Update, new TwoValueLabels());
    yield return this.CreateInterpretedTag(3U, RawTagType.Short, PropertyAccessLevels.Update, new ImageResourceIdNames());
    yield return this.CreateInterpretedTag(4U, RawTagType.Short, PropertyAccessLevels.Update, new ErrorCodeMessages());
    yield return this.CreateInterpretedTag(5U, RawTagType.Short, PropertyAccessLevels.Update, new ChunkNameTable());
    yield return this.CreateInterpretedTag(7U, RawTagType.Short, PropertyAccessLevels.Update, new ValueLabelTable());
    yield return this.CreateInterpretedTag(9U, RawTagType.Short, PropertyAccessLevels.Update, new LargeCodeLabels());
    yield return this.CreateInterpretedTag(10U, RawTagType.Short, PropertyAccessLevels.Update, new CodeNameTable());
    yield return this.CreateInterpretedTag(11U, RawTagType.Short, PropertyAccessLevels.Update, new TagInterpreter08());
    yield return this.CreateInterpretedTag(12U, RawTagType.Short, PropertyAccessLevels.Update, new StatusLabels2());
    yield return this.CreateInterpretedTag(13U, RawTagType.Short, PropertyAccessLevels.Update, new ErrorLabels());
    yield return this.CreateInterpretedTag(14U, RawTagType.Short, PropertyAccessLevels.Update, new ZeroCodeMessages());
    // Tag 17 follows tag 14, and ids 15 and 16 have no entry.
    yield return this.CreateInterpretedTag(17U, RawTagType.Short, PropertyAccessLevels.Update, new StatusTextLookup());
    yield return this.CreateInterpretedTag(18U, RawTagType.Short, PropertyAccessLevels.Update, new NameLookup());
    yield return this.CreateInterpretedTag(19U, RawTagType.Short, PropertyAccessLevels.Update, new CodeLabels());
    yield return this.CreateInterpretedTag(20U, RawTagType.Short, PropertyAccessLevels.Update, new StatusMessages());
    yield return this.CreateInterpretedTag(22U, RawTagType.Short, PropertyAccessLevels.Update, new CodeNameMap());
    // Tag 29 follows tag 22, and ids 23 to 28 have no entry.
    yield return this.CreateInterpretedTag(29U, RawTagType.Short, PropertyAccessLevels.Update, new FlagsValueInterpreter2());
    yield return this.CreateInterpretedTag(32U, RawTagType.Short, PropertyAccessLevels.Update, new TagInterpreter18());
    yield return this.CreateInterpretedTag(33U, RawTagType.Short, PropertyAccessLevels.Update, new TagInterpreter19());
    yield return this.CreateInterpretedTag(34U, RawTagType.Short, PropertyAccessLevels.Update, new IntLabelTable());
    // Ids 35 to 38 are skipped between tag 34 and tag 39.
    yield return this.CreateInterpretedTag(39U, RawTagType.Short, PropertyAccessLevels.Update, new FirstLabelTable());
    yield return this.CreateInterpretedTag(40U, RawTagType.Short, PropertyAccessLevels.Update, new TagInterpreter22());
    yield return this.CreateInterpretedTag(41U, RawTagType.Short, PropertyAccessLevels.Update, new ValueNameTable());
    yield return this.CreateInterpretedTag(43U, RawTagType.Short, PropertyAccessLevels.Update, new Int32Interpreter());
    // Tag 47 is the last numeric entry. After it the sequence switches to name-keyed descriptors,
    // and the Short raw type appears only in the numeric group.
    yield return this.CreateInterpretedTag(47U, RawTagType.Short, PropertyAccessLevels.Update, new StatusLabelTable2());
    // Named descriptors start here, in the same interpreter order as the numeric tags above: this
    // one pairs with tag 1's interpreter type, and the next pairs with tag 3's. Each name comes
    // from StringTable by its own integer key, and the property type is Integer rather than a raw
    // tag type.
    PropertyDescriptor descriptor1 = new PropertyDescriptor(StringTable.GetTagName(-510296194), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TwoValueLabels());
    // Each descriptor is yielded right after it is built, so a caller receives it before the next
    // StringTable lookup runs.
    yield return descriptor1;
    PropertyDescriptor descriptor2 = new PropertyDescriptor(StringTable.GetTagName(-510296226), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ImageResourceIdNames());
    yield return descriptor2;
    PropertyDescriptor descriptor3 = new PropertyDescriptor(StringTable.GetTagName(-510296280), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ErrorCodeMessages());
    yield return descriptor3;
    PropertyDescriptor descriptor4 = new PropertyDescriptor(StringTable.GetTagName(-510296317), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ChunkNameTable());
    yield return descriptor4;
    PropertyDescriptor descriptor5 = new PropertyDescriptor(StringTable.GetTagName(-510296299), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ValueLabelTable());
    yield return descriptor5;
    PropertyDescriptor descriptor6 = new PropertyDescriptor(StringTable.GetTagName(-510296347), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new LargeCodeLabels());
    yield return descriptor6;
    PropertyDescriptor descriptor7 = new PropertyDescriptor(StringTable.GetTagName(-510296332), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new CodeNameTable());
    yield return descriptor7;
    PropertyDescriptor descriptor8 = new PropertyDescriptor(StringTable.GetTagName(-510296369), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagInterpreter08());
    yield return descriptor8;
    // This ninth named entry matches the interpreter type of tag 12, the ninth numeric tag.
    PropertyDescriptor descriptor9 = new PropertyDescriptor(StringTable.GetTagName(-510296360), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StatusLabels2());
    yield return descriptor9;
    PropertyDescriptor descriptor10 = new PropertyDescriptor(StringTable.GetTagName(-510296402), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ErrorLabels());
    yield return descriptor10;
    PropertyDescriptor descriptor11 = new PropertyDescriptor(StringTable.GetTagName(-510296385), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ZeroCodeMessages());
    yield return descriptor11;
    PropertyDescriptor descriptor12 = new PropertyDescriptor(StringTable.GetTagName(-510296466), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StatusTextLookup());
    yield return descriptor12;
    PropertyDescriptor descriptor13 = new PropertyDescriptor(StringTable.GetTagName(-510296509), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new NameLookup());
    yield return descriptor13;
    PropertyDescriptor descriptor14 = new PropertyDescriptor(StringTable.GetTagName(-510296494), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new CodeLabels());
    yield return descriptor14;
    PropertyDescriptor descriptor15 = new PropertyDescriptor(StringTable.GetTagName(-510296484), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StatusMessages());
    yield return descriptor15;
    PropertyDescriptor descriptor16 = new PropertyDescriptor(StringTable.GetTagName(-510296524), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new CodeNameMap());
    yield return descriptor16;
    // This seventeenth entry matches tag 29's interpreter type. The two groups stay aligned only
    // while any entry added to or removed from one group is mirrored at the same position in the
    // other.
    PropertyDescriptor descriptor17 = new PropertyDescriptor(StringTable.GetTagName(-510296646), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new FlagsValueInterpreter2());
    yield return descriptor17;
    PropertyDescriptor descriptor18 = new PropertyDescriptor(StringTable.GetTagName(-510296694), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagInterpreter18());
    yield return descriptor18;
    PropertyDescriptor descriptor19 = new PropertyDescriptor(StringTable.GetTagName(-510296676), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagInterpreter19());
    yield return descriptor19;
    PropertyDescriptor descriptor20 = new PropertyDescriptor(StringTable.GetTagName(-510296724), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new IntLabelTable());
    yield return descriptor20;
    PropertyDescriptor descriptor21 = new PropertyDescriptor(StringTable.GetTagName(-510296823), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new FirstLabelTable());
    yield return descriptor21;
    PropertyDescriptor descriptor22 = new PropertyDescriptor(StringTable.GetTagName(-510296862), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagInterpreter22());
    yield return descriptor22;
    PropertyDescriptor descriptor23 = new PropertyDescriptor(StringTable.GetTagName(-510296848), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ValueNameTable());
    yield return descriptor23;
    // This twenty-fourth entry matches tag 43's interpreter type.
    PropertyDescriptor descriptor24 = new PropertyDescriptor(StringTable.GetTagName(-510296888), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new Int32Interpreter());
    yield return descriptor24;
    // This last named descriptor pairs with tag 47's interpreter type, and the sequence ends after
    // it with 50 descriptors in total.
    PropertyDescriptor descriptor25 = new PropertyDescriptor(StringTable.GetTagName(-510296872), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StatusLabelTable2());
    yield return descriptor25;
  }
}
