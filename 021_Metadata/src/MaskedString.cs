/// <summary>
/// Derives a mask and a key from the ASCII bytes of the given string and two rows of a shared
/// table. Each mask byte mixes the string byte with both rows, and each key byte XORs that mask
/// with the second row ORed with the string byte. The string needs at least as many ASCII bytes as
/// the mask and key are long. In DecodeChar the addition and subtraction bind before the XOR.
/// </summary>
internal sealed class MaskedString : CharDecoderBase {
    internal MaskedString(string value)
        : base(value) {
        byte[] bstr = System.Text.Encoding.ASCII.GetBytes(value);

        for (int i = 0; i < GetMask().Length; i++)
            GetMask()[i] = (byte)((KeyTables.tables[0, i] & bstr[i]) | KeyTables.tables[1, i]);

        for (int i = 0; i < GetKey().Length; i++)
            GetKey()[i] = (byte)(GetMask()[i] ^ (KeyTables.tables[1, i] | bstr[i]));
    }

    internal override char DecodeChar(string value, int index) {
        return (char)(GetMask()[index] ^ value[index] + GetKey()[index] - GetOffsets()[index]);
    }

    internal override char EncodeChar(string value, int index) {
        return (char)(GetKey()[index] | KeyTables.tables[1, index]);
    }

    internal override char MaskChar(string value, int index) {
        return (index % 3 == 0) ? (char)(GetKey()[index] | KeyTables.tables[1, index]) : (char)(GetKey()[index] | KeyTables.tables[1, index]);
    }

    internal override CharDecoderBase CreateFrom(string text) {
        return new MaskedString(text);
    }
}
