/*
 * A record whose text form is always "Start". Its bytes are a marker byte, then its own code, then
 * a fixed integer.
 */
using System;

internal sealed class ObjectRecord2 : RecordBase {
    public ObjectRecord2() : base(0, 9) {
    }

    public override string FormatText(params string[] args) {
        return string.Format("{0}", "Start");
    }

    public override byte[] SerializeBytes() {
        // Bytes 0 through 8 are written, so GetLength() must be at least 9.
        byte[] bytes = new byte[GetLength()];
        bytes[0] = 123;
        Array.Copy(BitConverter.GetBytes(GetCode()), 0, bytes, 1, 4);
        Array.Copy(BitConverter.GetBytes(1073742008), 0, bytes, 5, 4);
        return bytes;
    }
}
