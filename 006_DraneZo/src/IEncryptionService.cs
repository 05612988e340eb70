/*
 * Gives access to the cipher and encrypts or decrypts bytes with a kjb key and a password,
 * returning strings. It also keeps a string key store, hashes, signs and verifies streams,
 * generates tokens and reports a version string.
 */
using System.IO;

internal interface IEncryptionService
{
    exj GetCipher();
    string Encrypt(byte[] data, kjb key, string password);
    string Decrypt(byte[] data, kjb key, string password);
    /// <summary>
    /// The value is passed by ref rather than out, so the caller must assign it before the call.
    /// </summary>
    bool TryGetValue(string key, ref string value);
    void StoreKey(string key, string value);
    string ComputeHash(Stream stream, string password);
    void WriteSignature(Stream stream, string password);
    string GenerateToken(int length, int seed);
    string VerifyHash(Stream stream, string password);
    string GetVersion();
}
