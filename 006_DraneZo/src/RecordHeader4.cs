/// <summary>
/// Reads and writes a binary header made of a 32-bit signature and a 16-bit mode. When the
/// signature is 65536, thirteen 16-bit components follow. A signature of 20480 ends the header
/// after the mode, and reading any other signature throws NotSupportedException. The write method
/// emits the fields in the same order as the constructor reads them, so a header round-trips in one
/// layout: 4 + 2 = 6 bytes for the short form, or 4 + 2 + 13 × 2 = 32 bytes for the full form.
/// </summary>
internal sealed class RecordHeader4 : RecordWriter2 {
    internal uint Signature;
    internal ushort Mode;
    internal ushort Component1;
    internal ushort Component2;
    internal ushort Component3;
    internal ushort Component4;
    internal ushort Component5;
    internal ushort Component6;
    internal ushort Component7;
    internal ushort Component8;
    internal ushort Component9;
    internal ushort Component10;
    internal ushort Component11;
    internal ushort Component12;
    internal ushort Component13;

    internal RecordHeader4(BinaryStreamReader reader) {
        Signature = reader.ReadUInt32();
        Mode = reader.ReadUInt16();
        // The short form carries only the mode; every component stays at zero.
        if (Signature == 20480u) {
            return;
        }
        if (Signature != 65536u) {
            // Reading stops here for any signature other than 20480 or 65536, before any component
            // is consumed.
            throw new System.NotSupportedException(StringDecoder2.GetString(1580364159));
        }
        Component1 = reader.ReadUInt16();
        Component2 = reader.ReadUInt16();
        Component3 = reader.ReadUInt16();
        Component4 = reader.ReadUInt16();
        Component5 = reader.ReadUInt16();
        Component6 = reader.ReadUInt16();
        Component7 = reader.ReadUInt16();
        Component8 = reader.ReadUInt16();
        Component9 = reader.ReadUInt16();
        Component10 = reader.ReadUInt16();
        Component11 = reader.ReadUInt16();
        Component12 = reader.ReadUInt16();
        Component13 = reader.ReadUInt16();
    }

    internal override void __nc8fb41e595cffe61f801d7f9(BinaryPrimitiveWriter writer) {
        writer.WriteUInt32(Signature);
        writer.WriteInt16(Mode);
        // Writing performs no signature check, so any value other than 20480 writes all thirteen
        // components.
        if (Signature == 20480u) {
            return;
        }
        writer.WriteInt16(Component1);
        writer.WriteInt16(Component2);
        writer.WriteInt16(Component3);
        writer.WriteInt16(Component4);
        writer.WriteInt16(Component5);
        writer.WriteInt16(Component6);
        writer.WriteInt16(Component7);
        writer.WriteInt16(Component8);
        writer.WriteInt16(Component9);
        writer.WriteInt16(Component10);
        writer.WriteInt16(Component11);
        writer.WriteInt16(Component12);
        writer.WriteInt16(Component13);
    }
}
