/*
 * Disposable document contract. It gives access to pages, info, catalog, properties, status,
 * outlines and the root object, and offers save, encrypt, decrypt, password, sign, validate,
 * export and close operations. Save overloads target the current location, a path or a stream,
 * each with or without SaveOptions. Encrypt targets a path or a stream, optionally with a password
 * and a custom security handler. Sign takes the certificate either as a stream with its password
 * or as an X509Certificate2.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo;
using DraneZo.Security;

internal interface IPdfDocument : IDisposable
{
	IDocumentWriter2 GetPages();

	IFormContext GetInfo();

	ITreeWalker2 GetCatalog();

	IMetadata GetProperties();

	bool IsEncrypted();

	void SetEncrypted(bool encrypted);

	double GetVersion();

	INodeList GetStatus();

	ilj GetOutlines();

	void Encrypt(string path);

	void Encrypt(string path, string password, ICustomSecurityHandler handler);

	void Save();

	void Save(SaveOptions options);

	void Save(string path);

	void Save(string path, SaveOptions options);

	void Save(Stream stream);

	void Save(Stream stream, SaveOptions options);

	/// <summary>
	/// Validate returns a bool and also hands back a ValidationResult through its out parameter;
	/// the second overload adds an explicit certificate.
	/// </summary>
	bool Validate(ISignatureSettings settings, INodeList items, ValidationOptions options, out ValidationResult result);

	bool Validate(ISignatureSettings settings, X509Certificate2 certificate, INodeList items, ValidationOptions options, out ValidationResult result);

	void Sign(string fieldName, ISignatureSettings settings, SignatureDetails details, Stream certificateStream, string password);

	void Sign(string fieldName, ISignatureSettings settings, SignatureDetails details, X509Certificate2 certificate);

	void ApplyPassword(string userPassword, string ownerPassword, string newPassword);

	void Close();

	void Encrypt(Stream stream);

	void Encrypt(Stream stream, string password, ICustomSecurityHandler handler);

	void Decrypt();

	Stream ExportStream();

	PdfDictionary GetRootObject();
}
