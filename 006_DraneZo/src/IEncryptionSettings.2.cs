/*
 * Groups the security handler, certificate options, owner password, permissions, algorithm and
 * encrypted flag, with user and owner password checks and encrypt and decrypt overloads for bytes,
 * strings and streams.
 */
using System.IO;
using DraneZo;
using DraneZo.Security;

internal interface IEncryptionSettings
{
	ICustomSecurityHandler GetSecurityHandler();

	void SetSecurityHandler(ICustomSecurityHandler handler);

	CertificateEncryptionOptions GetCertificateOptions();

	void SetCertificateOptions(CertificateEncryptionOptions options);

	string GetOwnerPassword();

	void SetOwnerPassword(string password);

	bool CheckUserPassword(string password);

	bool CheckOwnerPassword(string password);

	IHandlerProvider GetPermissions();

	CryptoAlgorithm GetAlgorithm();

	bool IsEncrypted();

	void SetEncrypted(bool encrypted);

	/// <summary>
	/// Byte and string Encrypt take nullable object and generation numbers, while the stream
	/// Encrypt and every Decrypt overload take an INode3 instead.
	/// </summary>
	byte[] Encrypt(byte[] data, int? objectNumber, int? generation);

	string Encrypt(string text, bool isHex, int? objectNumber, int? generation);

	Stream Encrypt(Stream stream, INode3 node);

	byte[] Decrypt(byte[] data, INode3 node);

	string Decrypt(string text, INode3 node);

	Stream Decrypt(Stream stream, INode3 node);
}
