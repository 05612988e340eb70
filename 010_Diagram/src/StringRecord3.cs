/// <summary>
/// Holds one string; IsEmpty always returns true, and FormatText returns the text whatever the
/// arguments.
/// </summary>
internal sealed class StringRecord3 : RecordBase {
    private string text;

    public StringRecord3(byte[] data, int offset) {
        text = BinaryConverter.ReadUnicodeStringFrom(data, offset + 2);
        // The length is two header bytes, two bytes per character and two trailing bytes, so "abc"
        // gives 10.
        SetLength(2 + text.Length * 2 + 2);
    }

    public StringRecord3(string value) {
        text = value;
        SetLength(2 + text.Length * 2 + 2);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsEmpty() {
        return true;
    }
    public override string FormatText(params string[] args) {
        return text;
    }

    public override byte[] SerializeBytes() {
        byte[] result = new byte[GetLength()];
        result[0] = 96;
        // The character count is stored in a single byte, and the trailing two bytes stay zero
        // from array creation.
        result[1] = (byte)text.Length;
        byte[] bytes = System.Text.Encoding.Unicode.GetBytes(text);

        System.Array.Copy(bytes, 0, result, 2, bytes.Length);
        return result;
    }
}
