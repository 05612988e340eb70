/*
 * Lazily enumerates the property descriptors of one tag collection: fifteen raw tags with numeric
 * ids 5 through 19, followed by fifteen named descriptors. Every descriptor is Long-typed with
 * Update access and carries a newly constructed interpreter, so each enumeration yields new
 * descriptor and interpreter objects. Both groups use the same fifteen interpreter types in the
 * same order. As a result, the n-th numbered tag and the n-th named descriptor share an
 * interpreter type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Tagging;

internal sealed class PropertyCatalog : RawTagCollection
{
	/// <summary>
	/// As an iterator, it builds nothing until the caller advances it, and a caller that stops
	/// early never creates the remaining descriptors.
	/// </summary>
	public override IEnumerator<PropertyDescriptor> GetEnumerator()
	{
		// Tag 5 takes ConstantTableA, and each following id takes the next interpreter, up to id
		// 19 with TextTableFour. Every raw tag is declared RawTagType.Long with an empty
		// PropertyTag array.
		yield return CreateInterpretedTag(5u, RawTagType.Long, PropertyAccessLevels.Update, new ConstantTableA(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(6u, RawTagType.Long, PropertyAccessLevels.Update, new RationalInterpreter(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(7u, RawTagType.Long, PropertyAccessLevels.Update, new TextInterpreter(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(8u, RawTagType.Long, PropertyAccessLevels.Update, new ByteInterpreter(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(9u, RawTagType.Long, PropertyAccessLevels.Update, new FormatNames(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(10u, RawTagType.Long, PropertyAccessLevels.Update, new BinaryFlagNames(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(11u, RawTagType.Long, PropertyAccessLevels.Update, new RangeInterpreter(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(12u, RawTagType.Long, PropertyAccessLevels.Update, new ListInterpreter(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(13u, RawTagType.Long, PropertyAccessLevels.Update, new TextTableOne(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(14u, RawTagType.Long, PropertyAccessLevels.Update, new OffsetInterpreter(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(15u, RawTagType.Long, PropertyAccessLevels.Update, new StringTableD(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(16u, RawTagType.Long, PropertyAccessLevels.Update, new StringTableA(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(17u, RawTagType.Long, PropertyAccessLevels.Update, new IndexInterpreter(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(18u, RawTagType.Long, PropertyAccessLevels.Update, new ScopeNames(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(19u, RawTagType.Long, PropertyAccessLevels.Update, new TextTableFour(), Array.Empty<PropertyTag>());
		// The named descriptors repeat the interpreter sequence that starts at tag 5. They are
		// built directly as PropertyDescriptor, with names looked up in StringTable by integer id.
		// The ids are not in ascending order, so the order of the yields, not the ids, sets which
		// numbered tag each named descriptor matches.
		yield return new PropertyDescriptor(StringTable.GetTagName(-510297317), MetadataPropertyType.Long, PropertyAccessLevels.Update, new ConstantTableA());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510297357), MetadataPropertyType.Long, PropertyAccessLevels.Update, new RationalInterpreter());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510297398), MetadataPropertyType.Long, PropertyAccessLevels.Update, new TextInterpreter());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510297440), MetadataPropertyType.Long, PropertyAccessLevels.Update, new ByteInterpreter());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510297419), MetadataPropertyType.Long, PropertyAccessLevels.Update, new FormatNames());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510297458), MetadataPropertyType.Long, PropertyAccessLevels.Update, new BinaryFlagNames());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510297495), MetadataPropertyType.Long, PropertyAccessLevels.Update, new RangeInterpreter());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510297527), MetadataPropertyType.Long, PropertyAccessLevels.Update, new ListInterpreter());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510297559), MetadataPropertyType.Long, PropertyAccessLevels.Update, new TextTableOne());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510297595), MetadataPropertyType.Long, PropertyAccessLevels.Update, new OffsetInterpreter());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510297629), MetadataPropertyType.Long, PropertyAccessLevels.Update, new StringTableD());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510297603), MetadataPropertyType.Long, PropertyAccessLevels.Update, new StringTableA());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510297635), MetadataPropertyType.Long, PropertyAccessLevels.Update, new IndexInterpreter());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510297671), MetadataPropertyType.Long, PropertyAccessLevels.Update, new ScopeNames());
		// This is the last of the thirty descriptors; it matches tag 19 through TextTableFour.
		yield return new PropertyDescriptor(StringTable.GetTagName(-510297712), MetadataPropertyType.Long, PropertyAccessLevels.Update, new TextTableFour());
	}
}
