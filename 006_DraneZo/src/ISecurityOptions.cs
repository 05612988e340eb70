/// <summary>
/// Encryption settings and operations: a custom handler, certificate options, owner password,
/// permissions, algorithm and an encrypted flag. The user password can only be checked, while the
/// owner password can also be read and set. The byte and string Encrypt forms take nullable object
/// and generation numbers, and the string form adds a hex flag. The stream Encrypt and every
/// Decrypt form take the owning PdfObject instead.
/// </summary>
internal interface ISecurityOptions
{
	DraneZo.Security.ICustomSecurityHandler GetHandler();

	void SetHandler(DraneZo.Security.ICustomSecurityHandler handler);

	DraneZo.Security.CertificateEncryptionOptions GetCertificateOptions();

	void SetCertificateOptions(DraneZo.Security.CertificateEncryptionOptions options);

	string GetOwnerPassword();

	void SetOwnerPassword(string password);

	bool CheckUserPassword(string password);

	bool CheckOwnerPassword(string password);

	PermissionBase GetPermissions();

	DraneZo.CryptoAlgorithm GetAlgorithm();

	bool IsEncrypted();

	void SetEncrypted(bool value);

	byte[] Encrypt(byte[] data, System.Nullable<int> objectNumber, System.Nullable<int> generation);

	string Encrypt(string text, bool hex, System.Nullable<int> objectNumber, System.Nullable<int> generation);

	System.IO.Stream Encrypt(System.IO.Stream stream, PdfObject owner);

	byte[] Decrypt(byte[] data, PdfObject owner);

	string Decrypt(string text, PdfObject owner);

	System.IO.Stream Decrypt(System.IO.Stream stream, PdfObject owner);
}
