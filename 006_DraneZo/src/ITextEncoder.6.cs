/// <summary>
/// Converts bytes or strings to text, each call taking a string argument, optionally with veg
/// options.
/// </summary>
internal interface ITextEncoder
{
    string DecodeWithOptions(byte[] p0, veg p1, string p2);

    string Decode(byte[] p0, string p1);

    string Transcode(byte[] p0, string p1);

    string TranscodeText(string p0, string p1);
}
