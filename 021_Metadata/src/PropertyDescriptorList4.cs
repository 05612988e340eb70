/*
 * Enumerates the property descriptors of one raw tag collection in two halves of 32 entries each.
 * The first half builds descriptors from numeric tag ids through the base class's factory methods,
 * each with an access level and, for some entries, a raw type, an interpreter and property tags.
 * The second half builds named descriptors. The halves line up by position: the n-th named entry
 * repeats the n-th raw entry's interpreter class, property tags and access level. In that mapping
 * Short becomes Integer, Long stays Long, Rational becomes Double, and Ascii entries and entries
 * without a raw type become String.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;

internal sealed class PropertyDescriptorList4 : RawTagCollection
{
    /// <summary>
    /// As an iterator, the body runs again on every enumeration, so each pass creates new
    /// descriptor and interpreter objects rather than sharing them.
    /// </summary>
    public override IEnumerator<PropertyDescriptor> GetEnumerator()
    {
        // Entries made with CreateRawTypeTag pass no raw type, and their named mirrors below are
        // all String.
        yield return CreateRawTypeTag(0x013B, PropertyAccessLevels.Update, Tags.Person.Creator);
        yield return CreateRawTypeTag(0x8298, PropertyAccessLevels.Update, Tags.Legal.Copyright);
        // One value carries two property tags, Created and Modified, and gets a
        // DateTimeInterpreter; its named mirror does the same.
        yield return CreateInterpretedTag(0x0132, RawTagType.Ascii, PropertyAccessLevels.Update, new DateTimeInterpreter(), Tags.Time.Created, Tags.Time.Modified);
        yield return CreateRawTypeTag(0x010E, PropertyAccessLevels.Update, Tags.Content.Title, Tags.Content.Description);
        // Two separate ids both carry the Measure tag, so that tag alone does not single out one
        // of them.
        yield return CreateDefaultInterpretedTag(0x0101, RawTagType.Long, PropertyAccessLevels.Update, Tags.PropertyType.Measure);
        yield return CreateDefaultInterpretedTag(0x0100, RawTagType.Long, PropertyAccessLevels.Update, Tags.PropertyType.Measure);
        yield return CreateRawTypeTag(0x010F, PropertyAccessLevels.Update, Tags.Tool.HardwareManufacturer);
        yield return CreateRawTypeTag(0x0110, PropertyAccessLevels.Update, Tags.Tool.Hardware);
        yield return CreateRawTypeTag(0x0131, PropertyAccessLevels.Update, Tags.Tool.Software, Tags.Tool.SoftwareVersion);
        // CreatePlainTag receives only an id, a raw type and an access level, with no interpreter
        // and no property tags.
        yield return CreatePlainTag(0x0102, RawTagType.Short, PropertyAccessLevels.Update);
        // Each of these Short entries gets its own interpreter instance, and its named mirror gets
        // a separately created instance of the same class.
        yield return CreateInterpretedTag(0x0103, RawTagType.Short, PropertyAccessLevels.Update, new TiffCodeNames());
        yield return CreateInterpretedTag(0x0106, RawTagType.Short, PropertyAccessLevels.Update, new TiffCompressionNames());
        yield return CreateInterpretedTag(0x0112, RawTagType.Short, PropertyAccessLevels.Update, new EightStateLabels());
        // CreateDefaultInterpretedTag is called here without an interpreter argument; its mirror
        // is an Integer descriptor with none either.
        yield return CreateDefaultInterpretedTag(0x0115, RawTagType.Short, PropertyAccessLevels.Update);
        yield return CreateInterpretedTag(0x011C, RawTagType.Short, PropertyAccessLevels.Update, new TypeNameTable());
        yield return CreateInterpretedTag(0x0212, RawTagType.Short, PropertyAccessLevels.Update, new ArrayValueInterpreter());
        yield return CreateInterpretedTag(0x0213, RawTagType.Short, PropertyAccessLevels.Update, new ImageResourceStateNames());
        // These two Rational entries mirror the two Double descriptors that follow the
        // ImageResourceStateNames entry in the named half.
        yield return CreateDefaultInterpretedTag(0x011A, RawTagType.Rational, PropertyAccessLevels.Update);
        yield return CreateDefaultInterpretedTag(0x011B, RawTagType.Rational, PropertyAccessLevels.Update);
        yield return CreateInterpretedTag(0x0128, RawTagType.Short, PropertyAccessLevels.Update, new SmallValueLabelTable());
        // This run mixes plain and default-interpreted Long entries, and all five mirror as Long
        // descriptors with no interpreter.
        yield return CreatePlainTag(0x0111, RawTagType.Long, PropertyAccessLevels.Update);
        yield return CreateDefaultInterpretedTag(0x0116, RawTagType.Long, PropertyAccessLevels.Update);
        yield return CreatePlainTag(0x0117, RawTagType.Long, PropertyAccessLevels.Update);
        yield return CreateDefaultInterpretedTag(0x0201, RawTagType.Long, PropertyAccessLevels.Update);
        yield return CreateDefaultInterpretedTag(0x0202, RawTagType.Long, PropertyAccessLevels.Update);
        yield return CreatePlainTag(0x012D, RawTagType.Short, PropertyAccessLevels.Update);
        // The four plain Rational entries mirror the four Double descriptors near the end, just
        // after the Integer descriptor that mirrors the plain Short entry before them.
        yield return CreatePlainTag(0x013E, RawTagType.Rational, PropertyAccessLevels.Update);
        yield return CreatePlainTag(0x013F, RawTagType.Rational, PropertyAccessLevels.Update);
        yield return CreatePlainTag(0x0211, RawTagType.Rational, PropertyAccessLevels.Update);
        yield return CreatePlainTag(0x0214, RawTagType.Rational, PropertyAccessLevels.Update);
        // Only these last two raw entries use Read instead of Update, and their named mirrors are
        // likewise Read.
        yield return CreateDefaultInterpretedTag(0x8769, RawTagType.Long, PropertyAccessLevels.Read);
        yield return CreateDefaultInterpretedTag(0x8825, RawTagType.Long, PropertyAccessLevels.Read);
        // The named half starts here. Each name comes from StringTable by key, and the
        // descriptor's value type, interpreter and tags follow the raw entry at the same position
        // above.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510283035), MetadataPropertyType.String, PropertyAccessLevels.Update, Tags.Person.Creator);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510292577), MetadataPropertyType.String, PropertyAccessLevels.Update, Tags.Legal.Copyright);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347219), MetadataPropertyType.String, PropertyAccessLevels.Update, new DateTimeInterpreter(), Tags.Time.Created, Tags.Time.Modified);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347202), MetadataPropertyType.String, PropertyAccessLevels.Update, Tags.Content.Title, Tags.Content.Description);
        // The tag is passed as an explicit array here, while the next entry passes the same tag
        // directly; either way the descriptor gets the Measure tag.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347241), MetadataPropertyType.Long, PropertyAccessLevels.Update, new PropertyTag[] { Tags.PropertyType.Measure });
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345243), MetadataPropertyType.Long, PropertyAccessLevels.Update, Tags.PropertyType.Measure);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345228), MetadataPropertyType.String, PropertyAccessLevels.Update, Tags.Tool.HardwareManufacturer);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510294583), MetadataPropertyType.String, PropertyAccessLevels.Update, Tags.Tool.Hardware);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510294645), MetadataPropertyType.String, PropertyAccessLevels.Update, new PropertyTag[] { Tags.Tool.Software, Tags.Tool.SoftwareVersion });
        // Integer descriptors stand for the raw Short entries, whether those are plain or
        // interpreted.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510281544), MetadataPropertyType.Integer, PropertyAccessLevels.Update);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345279), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TiffCodeNames());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345257), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TiffCompressionNames());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345289), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new EightStateLabels());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345339), MetadataPropertyType.Integer, PropertyAccessLevels.Update);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345313), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TypeNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345355), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ArrayValueInterpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345394), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ImageResourceStateNames());
        // Double descriptors stand for the raw Rational entries.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345433), MetadataPropertyType.Double, PropertyAccessLevels.Update);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345419), MetadataPropertyType.Double, PropertyAccessLevels.Update);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345461), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new SmallValueLabelTable());
        // These five Long descriptors mirror the Long run above, whether the raw entry was plain
        // or default-interpreted.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345442), MetadataPropertyType.Long, PropertyAccessLevels.Update);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345492), MetadataPropertyType.Long, PropertyAccessLevels.Update);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345535), MetadataPropertyType.Long, PropertyAccessLevels.Update);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345509), MetadataPropertyType.Long, PropertyAccessLevels.Update);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345545), MetadataPropertyType.Long, PropertyAccessLevels.Update);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345579), MetadataPropertyType.Integer, PropertyAccessLevels.Update);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345618), MetadataPropertyType.Double, PropertyAccessLevels.Update);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345603), MetadataPropertyType.Double, PropertyAccessLevels.Update);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345639), MetadataPropertyType.Double, PropertyAccessLevels.Update);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345679), MetadataPropertyType.Double, PropertyAccessLevels.Update);
        // These are Read-only, like the two raw entries they mirror; every other descriptor in the
        // list allows Update.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510298382), MetadataPropertyType.Long, PropertyAccessLevels.Read);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510345713), MetadataPropertyType.Long, PropertyAccessLevels.Read);
    }
}
