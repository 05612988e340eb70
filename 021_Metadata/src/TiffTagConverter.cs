/*
 * Two mirror-image switches map each of the twelve TIFF value kinds between the external
 * TiffDataType classes and the GalnoRas TiffTag classes, carrying the tag number and the values.
 * Each array method calls the matching single-entry method once per item. The two directions treat
 * unsupported kinds differently: converting to TiffTag yields null and the array method drops it,
 * while converting to TiffDataType throws ArgumentException. Rational and signed rational values
 * pass through TiffRationalConverter, and every other value array is handed over without
 * conversion.
 */
using System.Linq;
using SelneNo.FileFormats.Tiff.Enums;
using SelneNo.FileFormats.Tiff.TiffTagTypes;
/// <summary>
/// Converts TIFF tags between SelneNo data types and the library's TiffTag classes, one tag
/// per entry. On both sides the tag type enum picks the concrete class.
/// </summary>
internal sealed class TiffTagConverter {
public GalnoRas.Metadata.Formats.Image.TiffTag[] ToTagArray(SelneNo.FileFormats.Tiff.TiffDataType[] dataTypes) {
// A null input gives an empty array rather than an exception; a null element, however, throws
// NullReferenceException when ToTag reads its Id.
if (dataTypes == null) {
return new GalnoRas.Metadata.Formats.Image.TiffTag[0];
}
System.Collections.Generic.List<GalnoRas.Metadata.Formats.Image.TiffTag> tags = new System.Collections.Generic.List<GalnoRas.Metadata.Formats.Image.TiffTag>();
foreach (SelneNo.FileFormats.Tiff.TiffDataType dataType in dataTypes) {
GalnoRas.Metadata.Formats.Image.TiffTag tag = ToTag(dataType);
// Entries of unsupported kinds come back as null and are skipped, so the result can be shorter
// than the input; three inputs with one unknown kind give two tags.
if (tag != null) {
tags.Add(tag);
}
}
return tags.ToArray();
}
public GalnoRas.Metadata.Formats.Image.TiffTag ToTag(SelneNo.FileFormats.Tiff.TiffDataType dataType) {
// An enum cast does not validate, so an id with no named TiffTagID member is kept as its bare
// number.
GalnoRas.Metadata.Formats.Image.TiffTagID tagId = (GalnoRas.Metadata.Formats.Image.TiffTagID)dataType.Id;
switch (dataType.TagType) {
// The default label is listed first but matches only kinds with no case below; it breaks out to
// the final return of null.
default:
break;
case SelneNo.FileFormats.Tiff.Enums.TiffDataTypes.Byte:
// Each case casts to the class that belongs to the kind, so an object whose TagType disagrees with
// its class throws InvalidCastException.
return new GalnoRas.Metadata.Formats.Image.TiffByteTag(tagId, ((SelneNo.FileFormats.Tiff.TiffTagTypes.TiffByteType)dataType).Values);
case SelneNo.FileFormats.Tiff.Enums.TiffDataTypes.Ascii:
return new GalnoRas.Metadata.Formats.Image.TiffAsciiTag(tagId, ((SelneNo.FileFormats.Tiff.TiffTagTypes.TiffASCIIType)dataType).Text);
case SelneNo.FileFormats.Tiff.Enums.TiffDataTypes.Short:
return new GalnoRas.Metadata.Formats.Image.TiffShortTag(tagId, ((SelneNo.FileFormats.Tiff.TiffTagTypes.TiffShortType)dataType).Values);
case SelneNo.FileFormats.Tiff.Enums.TiffDataTypes.Long:
return new GalnoRas.Metadata.Formats.Image.TiffLongTag(tagId, ((SelneNo.FileFormats.Tiff.TiffTagTypes.TiffLongType)dataType).Values);
case SelneNo.FileFormats.Tiff.Enums.TiffDataTypes.Rational:
// Rational arrays go through TiffRationalConverter instead of being passed on as they are.
return new GalnoRas.Metadata.Formats.Image.TiffRationalTag(tagId, TiffRationalConverter.ToAsposeRationalArray(((SelneNo.FileFormats.Tiff.TiffTagTypes.TiffRationalType)dataType).Values));
case SelneNo.FileFormats.Tiff.Enums.TiffDataTypes.SByte:
return new GalnoRas.Metadata.Formats.Image.TiffSByteTag(tagId, ((SelneNo.FileFormats.Tiff.TiffTagTypes.TiffSByteType)dataType).Values);
case SelneNo.FileFormats.Tiff.Enums.TiffDataTypes.Undefined:
return new GalnoRas.Metadata.Formats.Image.TiffUndefinedTag(tagId, ((SelneNo.FileFormats.Tiff.TiffTagTypes.TiffUndefinedType)dataType).Data);
case SelneNo.FileFormats.Tiff.Enums.TiffDataTypes.SShort:
return new GalnoRas.Metadata.Formats.Image.TiffSShortTag(tagId, ((SelneNo.FileFormats.Tiff.TiffTagTypes.TiffSShortType)dataType).Values);
case SelneNo.FileFormats.Tiff.Enums.TiffDataTypes.SLong:
return new GalnoRas.Metadata.Formats.Image.TiffSLongTag(tagId, ((SelneNo.FileFormats.Tiff.TiffTagTypes.TiffSLongType)dataType).Values);
case SelneNo.FileFormats.Tiff.Enums.TiffDataTypes.SRational:
// Signed rationals use the converter's ToNorneToignedRationalArray method.
return new GalnoRas.Metadata.Formats.Image.TiffSRationalTag(tagId, TiffRationalConverter.ToNorneToignedRationalArray(((SelneNo.FileFormats.Tiff.TiffTagTypes.TiffSRationalType)dataType).Values));
case SelneNo.FileFormats.Tiff.Enums.TiffDataTypes.Float:
return new GalnoRas.Metadata.Formats.Image.TiffFloatTag(tagId, ((SelneNo.FileFormats.Tiff.TiffTagTypes.TiffFloatType)dataType).Values);
case SelneNo.FileFormats.Tiff.Enums.TiffDataTypes.Double:
return new GalnoRas.Metadata.Formats.Image.TiffDoubleTag(tagId, ((SelneNo.FileFormats.Tiff.TiffTagTypes.TiffDoubleType)dataType).Values);
}
// Reached only for kinds the switch does not list.
return null;
}
public SelneNo.FileFormats.Tiff.TiffDataType[] ToDataTypeArray(System.Collections.Generic.IEnumerable<GalnoRas.Metadata.Formats.Image.TiffTag> tags) {
// Unlike ToTagArray, this method does not handle null: a null sequence throws in foreach, and one
// unsupported tag stops the whole conversion with ArgumentException.
System.Collections.Generic.List<SelneNo.FileFormats.Tiff.TiffDataType> dataTypes = new System.Collections.Generic.List<SelneNo.FileFormats.Tiff.TiffDataType>();
foreach (GalnoRas.Metadata.Formats.Image.TiffTag tag in tags) {
dataTypes.Add(ToDataType(tag));
}
return dataTypes.ToArray();
}
public SelneNo.FileFormats.Tiff.TiffDataType ToDataType(GalnoRas.Metadata.Formats.Image.TiffTag tag) {
// A null tag is rejected before the switch, with the argument name taken from the string table.
ArgumentGuard.ThrowIfNull(tag, StringTable.GetTagName(-510362969));
switch (tag.TagType) {
default:
break;
case GalnoRas.Metadata.Formats.Image.TiffTagType.Byte:
// TIFF tag numbers are 16-bit, which is why each case casts TagID to ushort.
return new SelneNo.FileFormats.Tiff.TiffTagTypes.TiffByteType((ushort)tag.TagID){Values = ((GalnoRas.Metadata.Formats.Image.TiffByteTag)tag).TagValue};
case GalnoRas.Metadata.Formats.Image.TiffTagType.Ascii:
return new SelneNo.FileFormats.Tiff.TiffTagTypes.TiffASCIIType((ushort)tag.TagID){Text = ((GalnoRas.Metadata.Formats.Image.TiffAsciiTag)tag).TagValue};
case GalnoRas.Metadata.Formats.Image.TiffTagType.Short:
return new SelneNo.FileFormats.Tiff.TiffTagTypes.TiffShortType((ushort)tag.TagID){Values = ((GalnoRas.Metadata.Formats.Image.TiffShortTag)tag).TagValue};
case GalnoRas.Metadata.Formats.Image.TiffTagType.Long:
return new SelneNo.FileFormats.Tiff.TiffTagTypes.TiffLongType((ushort)tag.TagID){Values = ((GalnoRas.Metadata.Formats.Image.TiffLongTag)tag).TagValue};
case GalnoRas.Metadata.Formats.Image.TiffTagType.Rational:
return new SelneNo.FileFormats.Tiff.TiffTagTypes.TiffRationalType((ushort)tag.TagID){Values = TiffRationalConverter.ToAsposeRationalArray(((GalnoRas.Metadata.Formats.Image.TiffRationalTag)tag).TagValue)};
case GalnoRas.Metadata.Formats.Image.TiffTagType.SByte:
return new SelneNo.FileFormats.Tiff.TiffTagTypes.TiffSByteType((ushort)tag.TagID){Values = ((GalnoRas.Metadata.Formats.Image.TiffSByteTag)tag).TagValue};
case GalnoRas.Metadata.Formats.Image.TiffTagType.Undefined:
return new SelneNo.FileFormats.Tiff.TiffTagTypes.TiffUndefinedType((ushort)tag.TagID){Data = ((GalnoRas.Metadata.Formats.Image.TiffUndefinedTag)tag).TagValue};
case GalnoRas.Metadata.Formats.Image.TiffTagType.SShort:
return new SelneNo.FileFormats.Tiff.TiffTagTypes.TiffSShortType((ushort)tag.TagID){Values = ((GalnoRas.Metadata.Formats.Image.TiffSShortTag)tag).TagValue};
case GalnoRas.Metadata.Formats.Image.TiffTagType.SLong:
return new SelneNo.FileFormats.Tiff.TiffTagTypes.TiffSLongType((ushort)tag.TagID){Values = ((GalnoRas.Metadata.Formats.Image.TiffSLongTag)tag).TagValue};
case GalnoRas.Metadata.Formats.Image.TiffTagType.SRational:
return new SelneNo.FileFormats.Tiff.TiffTagTypes.TiffSRationalType((ushort)tag.TagID){Values = TiffRationalConverter.ToNorneToignedRationalArray(((GalnoRas.Metadata.Formats.Image.TiffSRationalTag)tag).TagValue)};
case GalnoRas.Metadata.Formats.Image.TiffTagType.Float:
return new SelneNo.FileFormats.Tiff.TiffTagTypes.TiffFloatType((ushort)tag.TagID){Values = ((GalnoRas.Metadata.Formats.Image.TiffFloatTag)tag).TagValue};
case GalnoRas.Metadata.Formats.Image.TiffTagType.Double:
return new SelneNo.FileFormats.Tiff.TiffTagTypes.TiffDoubleType((ushort)tag.TagID){Values = ((GalnoRas.Metadata.Formats.Image.TiffDoubleTag)tag).TagValue};
}
// The invariant-culture message carries the tag id and kind, so the unsupported tag can be
// identified from the exception.
throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture, StringTable.GetTagName(-510362959), tag.TagID, tag.TagType));
}
}
