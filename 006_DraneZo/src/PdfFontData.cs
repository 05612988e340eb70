/// <summary>
/// Holds one byte array, which is null until assigned.
/// </summary>
internal sealed class PdfFontData {
    public byte[] Data;
}
