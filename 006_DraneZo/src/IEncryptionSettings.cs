/// <summary>
/// Encryption configuration. The custom handler, certificate options, owner password and enabled
/// switch each have a getter and a setter, while permissions and algorithm are read-only. Two
/// password checks each return a bool. Encrypt and Decrypt each come in byte-array, string and
/// stream forms. The byte-array and string Encrypt forms take nullable object and generation
/// numbers, and the string form also takes a hex flag. The stream Encrypt and every Decrypt take an
/// IStyleContext2 instead.
/// </summary>
internal interface IEncryptionSettings
{
    DraneZo.Security.ICustomSecurityHandler GetCustomHandler();
    void SetCustomHandler(DraneZo.Security.ICustomSecurityHandler handler);
    DraneZo.Security.CertificateEncryptionOptions GetCertificateOptions();
    void SetCertificateOptions(DraneZo.Security.CertificateEncryptionOptions options);
    string GetOwnerPassword();
    void SetOwnerPassword(string password);
    bool IsUserPassword(string password);
    bool IsOwnerPassword(string password);
    IPermissionsHolder GetPermissions();
    DraneZo.CryptoAlgorithm GetAlgorithm();
    bool IsEncryptionEnabled();
    void SetEncryptionEnabled(bool enabled);
    byte[] Encrypt(byte[] data, System.Nullable<int> objectNumber, System.Nullable<int> generation);
    string Encrypt(string text, bool hex, System.Nullable<int> objectNumber, System.Nullable<int> generation);
    System.IO.Stream Encrypt(System.IO.Stream stream, IStyleContext2 context);
    byte[] Decrypt(byte[] data, IStyleContext2 context);
    string Decrypt(string text, IStyleContext2 context);
    System.IO.Stream Decrypt(System.IO.Stream stream, IStyleContext2 context);
}
