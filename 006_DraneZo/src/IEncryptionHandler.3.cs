/*
 * Encryption contract that holds a user password and an on/off flag. It checks user or owner
 * passwords, reports permissions and the algorithm, and encrypts or decrypts bytes, text and
 * streams.
 */
using System.IO;

internal interface IEncryptionHandler
{
    string GetUserPassword();
    void SetUserPassword(string password);
    bool ValidatePassword(string password);
    bool ValidateOwnerPassword(string password);
    IEntryMatcher GetPermissions();
    DraneZo.CryptoAlgorithm GetAlgorithm();
    bool IsEncryptionEnabled();
    void SetEncryptionEnabled(bool enabled);
    /// <summary>
    /// Every encrypt and decrypt overload takes an IDomElement owner alongside the data.
    /// </summary>
    byte[] Decrypt(byte[] data, IDomElement owner);
    string DecryptText(string text, IDomElement owner);
    Stream DecryptStream(Stream stream, IDomElement owner);
    byte[] Encrypt(byte[] data, IDomElement owner);
    string EncryptText(string text, IDomElement owner);
    Stream EncryptStream(Stream stream, IDomElement owner);
}
