/*
 * Converts between bytes and strings under a named encoding, with one decode overload that also
 * takes decode options.
 */
using System.IO.Compression;
internal interface IByteDecoder
{
    string Decode(byte[] data, IDecodeOptions options, string encoding);
    string Decode(byte[] data, string encoding);
    string Encode(byte[] data, string encoding);
    string Encode(string text, string encoding);
}
