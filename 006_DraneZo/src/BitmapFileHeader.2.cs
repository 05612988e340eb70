/// <summary>
/// Holds a bitmap file header's fields and moves them to and from a binary stream in one fixed
/// order.
/// </summary>
internal sealed class BitmapFileHeader {
    internal uint FileSize;
    internal ushort Reserved1;

    internal ushort Reserved2;

    internal uint DataOffset;

    internal ushort Signature = 19778;

    internal BitmapFileHeader() {
    }	

    internal void Read(System.IO.BinaryReader reader) {
        Signature = reader.ReadUInt16();
        FileSize = reader.ReadUInt32();
        Reserved1 = reader.ReadUInt16();
        Reserved2 = reader.ReadUInt16();
        DataOffset = reader.ReadUInt32();
    }	

    internal void Write(System.IO.BinaryWriter writer) {
        // The signed casts keep each value's bits, so Write emits the same 14 bytes, in the order
        // Read consumes them.
        writer.Write((short)Signature);

        writer.Write((int)FileSize);
        writer.Write((short)Reserved1);
        writer.Write((short)Reserved2);
        writer.Write((int)DataOffset);
    }
}
