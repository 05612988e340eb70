/*
 * Holds a raw byte block. LoadFrom reads the base header, seeks to GetLength and reads
 * GetBlockSize bytes into Payload, and GetPayload calls Load before returning Payload.
 */
using System.IO;

internal sealed class BinaryPayload2 : DataBlock7 {
    internal byte[] Payload;
    public static string GetTypeName() { return StringDecoder2.GetString(1580594221); }
    public byte[] GetPayload() {
        Load();
        return Payload;
    }
    internal override void __n4deed728285d7e8fddd012cd(BigEndianReader a) { base.__n4deed728285d7e8fddd012cd(a); }
    internal override void LoadFrom(BigEndianReader a) {
        base.LoadFrom(a);
        a.Seek(GetLength());
        Payload = a.ReadBytes((int)GetBlockSize());
    }
    internal override void Serialize(out byte[] a, out uint b, out uint c) {
        // Only an owning instance rebuilds its bytes from Payload, and it writes nothing when
        // Payload is null; any other instance is serialized by the base class.
        if (GetOwnsSource()) {
            using (var s2 = new MemoryStream())
            using (var c3 = new FontWriter3(s2, true)) {
                if (Payload != null) {
                    c3.WriteBytes(Payload);
                }
                FinishWrite(c3, s2, out a, out b, out c);
                return;
            }
        }
        base.Serialize(out a, out b, out c);
    }
}
