/// <summary>
/// Converts between byte arrays and strings under a named encoding: encode with options, decode,
/// and transcode from bytes or from text.
/// </summary>
internal interface IStringEncoder
{
    string Encode(byte[] data, IEncodingOptions options, string encoding);
    string Decode(byte[] data, string encoding);
    string Transcode(byte[] data, string encoding);
    string Transcode(string text, string encoding);
}
