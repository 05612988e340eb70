/// <summary>
/// Pairs an unsigned 16-bit index with a signed 16-bit value, read big-endian from a ReaderAdapter
/// and written back through BinaryPacker.WriteInt16.
/// </summary>
internal struct WordPair
{
  internal ushort Index;
  internal short Value;

  internal WordPair(ushort index, short value)
  {
    this.Index = index;
    this.Value = value;
  }

  internal WordPair(ReaderAdapter reader)
  {
    this.Index = reader.ReadBigEndianUInt16();
    this.Value = reader.ReadBigEndianInt16();
  }

  internal void WriteTo(BinaryPacker packer)
  {
    packer.WriteInt16(this.Index);
    packer.WriteInt16(this.Value);
  }
}
