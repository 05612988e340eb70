/*
 * Holds a document's password and cipher settings, checks owner and user passwords separately, and
 * lets the user password be read and set.
 */
using System.IO;

interface IEncryptionSettings
{
    string GetUserPassword();

    void SetUserPassword(string value);

    bool ValidateOwnerPassword(string password);

    bool ValidateUserPassword(string password);

    axb GetHandler();

    DraneZo.CryptoAlgorithm GetAlgorithm();

    bool HasPermissions();

    void SetEnabled(bool value);

    /// <summary>
    /// Each Encrypt overload has a Decrypt counterpart for the same data type (byte array, string
    /// or stream), and both take the PDF object the data belongs to.
    /// </summary>
    byte[] Encrypt(byte[] data, PdfObject owner);

    string Encrypt(string data, PdfObject owner);

    Stream Encrypt(Stream data, PdfObject owner);

    byte[] Decrypt(byte[] data, PdfObject owner);

    string Decrypt(string data, PdfObject owner);

    Stream Decrypt(Stream data, PdfObject owner);
}
