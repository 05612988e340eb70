/*
 * Yields descriptors for six properties, each described twice: once as a numbered raw tag stored
 * as an unsigned 32-bit integer and once as a named property of long type. Both forms of a
 * property share the update access level and the same kind of value interpreter, so a value
 * reached through either path is rendered the same way.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Tagging;

internal sealed class PropertyDescriptorList : RawTagCollection
{
    public override IEnumerator<PropertyDescriptor> GetEnumerator()
	{
		// Raw tags 4 and 7 to 11 use the same interpreter order as the named entries below, so the
		// nth raw tag matches the nth named one.
		yield return CreateInterpretedTag(4u, RawTagType.Int32u, PropertyAccessLevels.Update, new LevelLabels(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(7u, RawTagType.Int32u, PropertyAccessLevels.Update, new ZeroCodeMessages(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(8u, RawTagType.Int32u, PropertyAccessLevels.Update, new Int32Interpreter(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(9u, RawTagType.Int32u, PropertyAccessLevels.Update, new ModeLabels2(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(10u, RawTagType.Int32u, PropertyAccessLevels.Update, new DoubleInterpreter(), Array.Empty<PropertyTag>());
		yield return CreateInterpretedTag(11u, RawTagType.Int32u, PropertyAccessLevels.Update, new RationalInterpreter2(), Array.Empty<PropertyTag>());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510300882), MetadataPropertyType.Long, PropertyAccessLevels.Update, new LevelLabels());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510296385), MetadataPropertyType.Long, PropertyAccessLevels.Update, new ZeroCodeMessages());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510296888), MetadataPropertyType.Long, PropertyAccessLevels.Update, new Int32Interpreter());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510300922), MetadataPropertyType.Long, PropertyAccessLevels.Update, new ModeLabels2());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510300908), MetadataPropertyType.Long, PropertyAccessLevels.Update, new DoubleInterpreter());
		yield return new PropertyDescriptor(StringTable.GetTagName(-510300950), MetadataPropertyType.Long, PropertyAccessLevels.Update, new RationalInterpreter2());
	}
}
