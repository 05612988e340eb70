/*
 * Manages PDF encryption: a custom security handler, certificate options, the owner password, user
 * and owner password checks, permissions, the algorithm and an encrypted flag. It also encrypts
 * and decrypts bytes, strings and streams.
 */
using System.IO;

internal interface IEncryptionHandler
{
    DraneZo.Security.ICustomSecurityHandler GetCustomHandler();
    void SetCustomHandler(DraneZo.Security.ICustomSecurityHandler handler);
    DraneZo.Security.CertificateEncryptionOptions GetCertificateOptions();
    void SetCertificateOptions(DraneZo.Security.CertificateEncryptionOptions options);
    string GetOwnerPassword();
    void SetOwnerPassword(string password);
    bool CheckUserPassword(string password);
    bool CheckOwnerPassword(string password);
    IItemSet GetPermissions();
    DraneZo.CryptoAlgorithm GetAlgorithm();
    bool IsEncrypted();
    void SetEncrypted(bool encrypted);
    /// <summary>
    /// The byte and string Encrypt overloads take optional object and generation numbers. Every
    /// Decrypt overload and the stream Encrypt take the owning PdfObject instead.
    /// </summary>
    byte[] Encrypt(byte[] data, int? objectNumber, int? generation);
    string Encrypt(string text, bool isHex, int? objectNumber, int? generation);
    Stream Encrypt(Stream stream, PdfObject owner);
    byte[] Decrypt(byte[] data, PdfObject owner);
    string Decrypt(string text, PdfObject owner);
    Stream Decrypt(Stream stream, PdfObject owner);
}
