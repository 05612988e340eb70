/// <summary>
/// Holds PDF security settings and applies them. Callers can set a custom handler, certificate
/// options, the user password and whether metadata is encrypted, and can read the permissions and
/// crypto algorithm. Owner and user passwords are checked by separate calls. Encrypt and Decrypt
/// accept bytes, text or streams. The byte and text encrypt forms take optional object and
/// generation numbers, and the remaining forms take a node instead.
/// </summary>
internal interface ISecurityOptions
{
	DraneZo.Security.ICustomSecurityHandler GetCustomHandler();
	void SetCustomHandler(DraneZo.Security.ICustomSecurityHandler handler);
	DraneZo.Security.CertificateEncryptionOptions GetCertificateOptions();
	void SetCertificateOptions(DraneZo.Security.CertificateEncryptionOptions options);
	string GetUserPassword();
	void SetUserPassword(string password);
	bool ValidateOwnerPassword(string password);
	bool ValidateUserPassword(string password);
	PermissionSet GetPermissions();
	DraneZo.CryptoAlgorithm GetAlgorithm();
	bool GetEncryptMetadata();
	void SetEncryptMetadata(bool value);
	byte[] Encrypt(byte[] data, System.Nullable<int> objectNumber, System.Nullable<int> generation);
	string Encrypt(string text, bool isHex, System.Nullable<int> objectNumber, System.Nullable<int> generation);
	System.IO.Stream Encrypt(System.IO.Stream stream, INode2 node);
	byte[] Decrypt(byte[] data, INode2 node);
	string Decrypt(string text, INode2 node);
	System.IO.Stream Decrypt(System.IO.Stream stream, INode2 node);
}
