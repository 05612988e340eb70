/// <summary>
/// Decodes bmoz into text with the encoding that bmox identifies; the constructor first passes bmox
/// by reference to bmpe.
/// </summary>
internal sealed class EncodedText : euc {
    internal EncodedText(byte[] a) : base(a) {
        bmpe(StringTable2.ezih(936648925), ref bmox);
    }
    internal string GetDecodedText() {
        return global::System.Text.Encoding.GetEncoding(bmox).GetString(bmoz);
    }
}
