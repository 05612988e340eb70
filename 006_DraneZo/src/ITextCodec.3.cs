/// <summary>
/// Encodes, encrypts or decrypts bytes, or encrypts text, using a string key.
/// </summary>
interface ITextCodec
{
    string Encode(byte[] data, mcy options, string key);
    string Decrypt(byte[] data, string key);
    string Encrypt(byte[] data, string key);
    string Encrypt(string text, string key);
}
