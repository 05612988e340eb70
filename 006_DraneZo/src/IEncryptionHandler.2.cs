using DraneZo;
using System.IO;

/// <summary>
/// Every Encrypt and Decrypt overload takes the owner because standard PDF encryption keys strings
/// and streams per indirect object.
/// </summary>
internal interface IEncryptionHandler
{
    /// <summary>
    /// Gets the user password for key computing.
    /// </summary>
    /// <returns></returns>
    string GetPassword();

    /// <summary>
    /// Sets the user password for key computing.
    /// </summary>
    /// <param name="value"></param>
    void SetPassword(string value);

    bool ValidatePassword(string password);

    bool VerifyUserPassword(string password);

    IValueCopier GetPermissions();

    /// <summary>
    /// Gets the algorithm.
    /// </summary>
    /// <returns></returns>
    CryptoAlgorithm GetAlgorithm();

    /// <summary>
    /// Returns a value indicating whether encryption is enabled.
    /// </summary>
    /// <returns></returns>
    bool IsEncrypted();

    /// <summary>
    /// Sets a value indicating whether encryption is enabled.
    /// </summary>
    void SetEncrypted(bool value);

    /// <summary>
    /// Data encrypted for one owner has to be decrypted with that same owner, whichever of the
    /// byte, string or Stream forms is used.
    /// </summary>
    byte[] Encrypt(byte[] data, IPdfObject owner);

    string Encrypt(string data, IPdfObject owner);

    Stream Encrypt(Stream data, IPdfObject owner);

    byte[] Decrypt(byte[] data, IPdfObject owner);

    string Decrypt(string data, IPdfObject owner);

    Stream Decrypt(Stream data, IPdfObject owner);
}
