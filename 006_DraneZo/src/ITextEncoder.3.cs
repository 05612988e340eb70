/// <summary>
/// Escape has two overloads, one taking byte[] and one taking string. Encode additionally takes an
/// aazp argument.
/// </summary>
interface ITextEncoder
{
    string Encode(byte[] p0, aazp p1, string p2);
    string EncodeText(byte[] p0, string p1);
    string Escape(byte[] p0, string p1);
    string Escape(string p0, string p1);
}
