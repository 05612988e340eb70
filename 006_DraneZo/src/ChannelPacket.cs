using System.IO;

internal sealed class ChannelPacket : BinaryRecord10
{
  private ushort length;
  private RecordListBlock records = new RecordListBlock();

  /// <summary>
  /// The record count comes first as a UInt16 and sizes the list before its contents are read, so
  /// this order must match WriteContent.
  /// </summary>
  protected override void ReadContent(BinaryReader reader)
  {
    this.length = reader.ReadUInt16();
    this.records.SetLength(this.length);
    this.records.ReadFrom(reader);
  }

  protected override void WriteContent(BinaryWriter writer)
  {
    // The stored length is written back unchanged, so it must agree with the number of records in
    // the list.
    writer.Write(this.length);
    this.records.WriteTo(writer);
  }
}
