/*
 * Declares key generation, byte encryption and decryption under an encoding kind and key, named
 * value storage, stream text input and output, and digests.
 */
using System.IO;

internal interface ICryptoProvider
{
    ScriptBuilder GenerateKey();

    string Encrypt(byte[] data, EncodingKind encoding, string key);

    string Decrypt(byte[] data, EncodingKind encoding, string key);

    /// <summary>
    /// Returns whether the name was found and writes the result through the ref value.
    /// </summary>
    bool TryResolve(string name, ref string value);

    void Store(string name, string value);

    string ReadText(Stream stream, string encoding);

    void WriteText(Stream stream, string text);

    string FormatRange(int start, int end);

    string ComputeDigest(Stream stream, string algorithm);

    string GetIdentifier();
}
