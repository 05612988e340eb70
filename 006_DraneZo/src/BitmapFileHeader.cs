/*
 * Holds the 14-byte header that precedes bitmap data. Read and Write move its five fields in the
 * same order and widths, little-endian, so a header written by Write reads back unchanged.
 */
using System.IO;

#nullable disable

internal sealed class BitmapFileHeader
{
  private ushort signature;
  internal uint FileSize;
  internal ushort Reserved1;
  internal ushort Reserved2;
  internal uint DataOffset;

  /// <summary>
  /// The signature defaults to 19778, and Read replaces it with whatever the stream holds.
  /// </summary>
  internal BitmapFileHeader() => this.SetSignature((ushort) 19778);

  internal void Read(BinaryReader a)
  {
    this.SetSignature(a.ReadUInt16());
    this.FileSize = a.ReadUInt32();
    this.Reserved1 = a.ReadUInt16();
    this.Reserved2 = a.ReadUInt16();
    this.DataOffset = a.ReadUInt32();
  }

  internal void Write(BinaryWriter a)
  {
    a.Write((short) this.GetSignature());
    a.Write((int) this.FileSize);
    a.Write((short) this.Reserved1);
    a.Write((short) this.Reserved2);
    a.Write((int) this.DataOffset);
  }

  internal ushort GetSignature()
  {
    return this.signature;
  }

  internal void SetSignature(ushort a) => this.signature = a;
}
