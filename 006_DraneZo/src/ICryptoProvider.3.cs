/// <summary>
/// Password-guarded encryption service. Callers can set the password, authenticate with it, and
/// separately check owner access. It then encrypts or decrypts byte arrays, strings or streams, and
/// each call receives the document object that owns the data. It also reports and toggles whether
/// the content is encrypted.
/// </summary>
internal interface ICryptoProvider
{
    string GetPassword();
    void SetPassword(string password);
    bool Authenticate(string password);
    bool AuthenticateOwner(string password);
    ICompatibilityCheck GetSecurity();
    DraneZo.CryptoAlgorithm GetAlgorithm();
    bool IsEncrypted();
    void SetEncrypted(bool encrypted);
    byte[] Encrypt(byte[] data, IDocumentObject owner);
    string Encrypt(string text, IDocumentObject owner);
    System.IO.Stream Encrypt(System.IO.Stream stream, IDocumentObject owner);
    byte[] Decrypt(byte[] data, IDocumentObject owner);
    string Decrypt(string text, IDocumentObject owner);
    System.IO.Stream Decrypt(System.IO.Stream stream, IDocumentObject owner);
}
