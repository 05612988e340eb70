/// <summary>
/// Turns byte arrays into strings for a language, with or without an egh argument; Recognize also
/// accepts a file path.
/// </summary>
internal interface IByteEncoder
{
    string Encode(byte[] data, egh compression, string language);
    string EncodeRaw(byte[] data, string language);
    string Recognize(byte[] data, string language);
    string Recognize(string file, string language);
}
