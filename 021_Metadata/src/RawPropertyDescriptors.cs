/*
 * Lists the property descriptors of a raw metadata format as a lazily built sequence. The first
 * eleven entries come from CreateInterpretedTag and are keyed by numeric raw tag ids, each with a
 * raw storage type and a value interpreter. The remaining entries are PropertyDescriptor objects
 * keyed by names read from StringTable, each with a MetadataPropertyType. Every entry is created
 * with PropertyAccessLevels.Update. Each interpreter type used by a raw tag is used again by
 * exactly one named descriptor, and new interpreter instances are created on every enumeration.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Tagging;

/// <summary>
/// Supplies its entries only by overriding GetEnumerator and holds no fields, so every enumeration
/// yields the same list in the same order.
/// </summary>
internal sealed class RawPropertyDescriptors : RawTagCollection
{
    /// <summary>
    /// Iterator method: nothing is built until a caller starts enumerating, and each new
    /// enumeration runs the body again from the top, so a caller that enumerates twice gets
    /// distinct descriptor and interpreter objects.
    /// </summary>
    public override System.Collections.Generic.IEnumerator<PropertyDescriptor> GetEnumerator()
    {
        // Raw tag 16 is stored as Long, read through LocaleMap and linked to the common
        // Tags.Tool.ModelId tag; the named LocaleMap descriptor further down carries the same
        // link.
        yield return CreateInterpretedTag(16u, RawTagType.Long, PropertyAccessLevels.Update, new LocaleMap(), new PropertyTag[]
        {
            Tags.Tool.ModelId
        });
        // The raw tags after the first have no common tag links and pass System.Array.Empty rather
        // than null for the tag list.
        yield return CreateInterpretedTag(21u, RawTagType.Long, PropertyAccessLevels.Update, new SerialFormatInterpreter(), System.Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(26u, RawTagType.Short, PropertyAccessLevels.Update, new MacroModeInterpreter(), System.Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(28u, RawTagType.Short, PropertyAccessLevels.Update, new DateStampInterpreter(), System.Array.Empty<PropertyTag>());
        // Tags 35, 16392 and 16393 are the raw entries declared with RawTagType.Undefined; all the
        // other raw entries use Long or Short.
        yield return CreateInterpretedTag(35u, RawTagType.Undefined, PropertyAccessLevels.Update, new CategoryFlagsInterpreter(), System.Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(180u, RawTagType.Short, PropertyAccessLevels.Update, new StatusNameTable(), System.Array.Empty<PropertyTag>());
        // Ids are written in decimal: 16392 is 0x4008, 16393 is 0x4009 and 16416 below is 0x4020.
        // The list is not sorted by id, because 29 and 39 come after these two entries.
        yield return CreateInterpretedTag(16392u, RawTagType.Undefined, PropertyAccessLevels.Update, new LabelNameTable2(), System.Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(16393u, RawTagType.Undefined, PropertyAccessLevels.Update, new FlagLabels(), System.Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(29u, RawTagType.Short, PropertyAccessLevels.Update, new EnumValueInterpreter2(), System.Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(39u, RawTagType.Short, PropertyAccessLevels.Update, new ArrayValueInterpreter3(), System.Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(16416u, RawTagType.Short, PropertyAccessLevels.Update, new NineStateLabels(), System.Array.Empty<PropertyTag>());
        // From here on, entries are keyed by name rather than by raw id, and each name is resolved
        // at run time through StringTable.GetTagName with a fixed key.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306343), MetadataPropertyType.String, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306391), MetadataPropertyType.String, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306429), MetadataPropertyType.Long, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        // Links this string descriptor to the common Tags.Person.Creator tag. It is one of only
        // two named entries with a tag link; the other is the LocaleMap descriptor.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306414), MetadataPropertyType.String, PropertyAccessLevels.Update, new PropertyTag[]
        {
            Tags.Person.Creator
        });
        // This overload takes an interpreter and no tag list; the LocaleMap entry below uses the
        // overload that takes both.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510267763), MetadataPropertyType.Long, PropertyAccessLevels.Update, new SerialFormatInterpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306462), MetadataPropertyType.Long, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306447), MetadataPropertyType.Long, PropertyAccessLevels.Update, new LocaleMap(), new PropertyTag[]
        {
            Tags.Tool.ModelId
        });
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306493), MetadataPropertyType.IntegerArray, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306467), MetadataPropertyType.Long, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306508), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new MacroModeInterpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306549), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new DateStampInterpreter());
        // EnumValueInterpreter2 is declared Short on the raw side but IntegerArray here, as is
        // ArrayValueInterpreter3 on the next line, so a named descriptor's type need not match the
        // type of the raw tag that shares its interpreter.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306529), MetadataPropertyType.IntegerArray, PropertyAccessLevels.Update, new EnumValueInterpreter2());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306584), MetadataPropertyType.IntegerArray, PropertyAccessLevels.Update, new ArrayValueInterpreter3());
        // CategoryFlagsInterpreter reads a LongArray here, while raw tag 35 with the same
        // interpreter is declared Undefined.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510295205), MetadataPropertyType.LongArray, PropertyAccessLevels.Update, new CategoryFlagsInterpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306563), MetadataPropertyType.ByteArray, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306607), MetadataPropertyType.Long, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306640), MetadataPropertyType.String, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306688), MetadataPropertyType.String, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306659), MetadataPropertyType.Integer, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306698), MetadataPropertyType.IntegerArray, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303272), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StatusNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306742), MetadataPropertyType.Integer, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306727), MetadataPropertyType.Long, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306775), MetadataPropertyType.IntegerArray, PropertyAccessLevels.Update, new LabelNameTable2());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306809), MetadataPropertyType.IntegerArray, PropertyAccessLevels.Update, new FlagLabels());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306790), MetadataPropertyType.String, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306823), MetadataPropertyType.ByteArray, PropertyAccessLevels.Update, System.Array.Empty<PropertyTag>());
        // This is the last entry. NineStateLabels is the interpreter type also used for raw tag
        // 16416, which is declared Short there but LongArray here.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306870), MetadataPropertyType.LongArray, PropertyAccessLevels.Update, new NineStateLabels());
    }
}
