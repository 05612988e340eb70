/*
 * Reads one ASF descriptor in stream order (prefixed name, 16-bit type code, 16-bit length, then a
 * value decoded by the base helper from that type and length) into a new record.
 */
using GalnoRas.Metadata.Formats.Video;
internal sealed class AsfDescriptorRecord : DescriptorBase {
public static AsfDescriptorRecord Read(BinaryStreamReader reader) {
string name = reader.ReadPrefixedString();
GalnoRas.Metadata.Formats.Video.AsfDescriptorType type = (GalnoRas.Metadata.Formats.Video.AsfDescriptorType)reader.ReadUInt16();
ushort length = reader.ReadUInt16();
object value = DescriptorBase.ReadDescriptorValue(reader, type, (uint)length);
AsfDescriptorRecord record = new AsfDescriptorRecord();
record.SetName(name);
record.SetDescriptorType(type);
record.SetDescriptorValue(value);
return record;
}
}
