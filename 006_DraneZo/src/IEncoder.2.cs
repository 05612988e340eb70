/*
 * Encoder contract over byte arrays and streams, with hmi modes, named operations, a string
 * key-value store and access to ubf options.
 */
using System.IO;

internal interface IEncoder
{
    ubf GetOptions();

    string Encode(byte[] data, hmi mode, string name);

    string Decode(byte[] data, hmi mode, string name);

    /// <summary>
    /// value is ref, not out: the caller must assign it before the call, and an implementation may
    /// leave it unchanged when returning false.
    /// </summary>
    bool TryGetValue(string key, ref string value);

    void SetValue(string key, string value);

    string EncodeStream(Stream stream, string name);

    void WriteStream(Stream stream, string name);

    string FormatRange(int start, int end);

    string DecodeStream(Stream stream, string name);

    string GetName();
}
