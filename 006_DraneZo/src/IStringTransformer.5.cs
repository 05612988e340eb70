/// <summary>
/// Decodes byte data with a key, optionally with a format, and encrypts bytes or text with a key,
/// giving strings.
/// </summary>
internal interface IStringTransformer
{
    string DecodeWith(byte[] data, fxf format, string key);

    string Decode(byte[] data, string key);

    string Encrypt(byte[] data, string key);

    string Encrypt(string text, string key);
}
