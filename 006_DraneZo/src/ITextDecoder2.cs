/// <summary>
/// Decodes bytes, or a string, to text, and each call takes an extra string argument.
/// </summary>
internal interface ITextDecoder2
{
    string Decode(byte[] p0, dyv p1, string p2);
    string DecodeRaw(byte[] p0, string p1);
    string DecodeText(byte[] p0, string p1);
    string DecodeText(string p0, string p1);
}
