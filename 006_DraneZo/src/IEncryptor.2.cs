/*
 * Encryption contract covering owner and user password checks, the algorithm and filter, a
 * metadata-encryption flag, and matching Encrypt and Decrypt overloads for bytes, strings and
 * streams.
 */
using System.IO;
using DraneZo;

internal interface IEncryptor
{
    string GetPassword();

    void SetOwnerPassword(string password);

    bool CheckOwnerPassword(string password);

    bool CheckUserPassword(string password);

    IFilterable GetFilter();

    CryptoAlgorithm GetAlgorithm();

    bool IsEncryptMetadata();

    void SetEncryptMetadata(bool encrypt);

    /// <summary>
    /// Each Encrypt and Decrypt overload takes the element that the data belongs to, along with the
    /// data itself.
    /// </summary>
    byte[] Encrypt(byte[] data, IPdfElement element);

    string Encrypt(string data, IPdfElement element);

    Stream Encrypt(Stream data, IPdfElement element);

    byte[] Decrypt(byte[] data, IPdfElement element);

    string Decrypt(string data, IPdfElement element);

    Stream Decrypt(Stream data, IPdfElement element);
}
