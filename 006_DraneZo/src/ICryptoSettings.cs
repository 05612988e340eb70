/*
 * Declares a document's encryption state: custom handler, certificate options, user and owner
 * password checks, permissions, algorithm and an encrypted flag. Encrypt and Decrypt have byte,
 * string and stream forms; byte and string Encrypt take nullable object and generation numbers,
 * the rest take the owning IDocumentNode.
 */
using System.IO;
using DraneZo;
using DraneZo.Security;

internal interface ICryptoSettings
{
	ICustomSecurityHandler GetCustomHandler();

	void SetCustomHandler(ICustomSecurityHandler handler);

	CertificateEncryptionOptions GetEncryptionOptions();

	void SetEncryptionOptions(CertificateEncryptionOptions options);

	string GetUserPassword();

	void SetUserPassword(string password);

	bool CheckUserPassword(string password);

	bool CheckOwnerPassword(string password);

	IPermissionSet GetPermissions();

	CryptoAlgorithm GetAlgorithm();

	bool IsEncrypted();

	void SetEncrypted(bool value);

	byte[] Encrypt(byte[] data, int? objectNumber, int? generationNumber);

	string Encrypt(string data, bool hex, int? objectNumber, int? generationNumber);

	Stream Encrypt(Stream data, IDocumentNode owner);

	byte[] Decrypt(byte[] data, IDocumentNode owner);

	string Decrypt(string data, IDocumentNode owner);

	Stream Decrypt(Stream data, IDocumentNode owner);
}
