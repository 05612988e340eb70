using System;
using DraneZo;
using DraneZo.Security;

/// <summary>
/// Represents encryption settings.
/// </summary>
internal sealed class SecuritySettings
{
	/// <summary>
	/// A set of permissions.
	/// </summary>
	private DocumentContext permissions;

	/// <summary>
	/// A document opening password.
	/// </summary>
	private string userPassword;

	/// <summary>
	/// A document owner password (Outdated).
	/// </summary>
	private string ownerPassword;

	private string identifier;

	private EncryptionLevel keyInfo;

	/// <summary>
	/// A cryptography method.
	/// </summary>
	private CryptoAlgorithm algorithm;

	private bool metadataEncrypted;

	/// <summary>
	/// A key.
	/// </summary>
	private byte[] key;

	/// <summary>
	/// A key length.
	/// </summary>
	private int keyLength;

	private string filter;

	private string subFilter;

	private string version;

	/// <summary>
	/// Custom Security Handler instance
	/// </summary>
	private ICustomSecurityHandler customHandler;

	/// <summary>
	/// Certificate based encryption options instance
	/// </summary>
	private CertificateEncryptionOptions certificateOptions;

	/// <summary>
	/// Creates an instance of the security settings.
	/// </summary>
	public SecuritySettings()
	{
		// Reads the field before any assignment, so it is the enum's default value minus one,
		// which is the starting algorithm.
		algorithm = (CryptoAlgorithm)(Algorithm() - 1);
	}

	/// <summary>
	/// Gets a set of permissions.
	/// </summary>
	public DocumentContext Permissions()
	{
		return permissions;
	}

	/// <summary>
	/// Sets a set of permissions.
	/// </summary>
	public void Permissions(DocumentContext value)
	{
		permissions = value;
	}

	/// <summary>
	/// Gets a document opening password.
	/// </summary>
	public string UserPassword()
	{
		return userPassword;
	}

	/// <summary>
	/// Sets a document opening password.
	/// </summary>
	public void UserPassword(string value)
	{
		userPassword = value;
	}

	/// <summary>
	/// Gets a document owner password (Outdated).
	/// </summary>
	public string OwnerPassword()
	{
		return ownerPassword;
	}

	/// <summary>
	/// Sets a document owner password (Outdated).
	/// </summary>
	/// <remarks>
	/// Property is saved for backward compatibility with the user's code.
	/// </remarks>
	public void OwnerPassword(string value)
	{
		ownerPassword = value;
	}

	public string Identifier()
	{
		return identifier;
	}

	public void Identifier(string value)
	{
		identifier = value;
	}

	public EncryptionLevel KeyInfo()
	{
		return keyInfo;
	}

	public void KeyInfo(EncryptionLevel value)
	{
		keyInfo = value;
	}

	/// <summary>
	/// Gets a document encryption algorithm.
	/// </summary>
	public CryptoAlgorithm Algorithm()
	{
		return algorithm;
	}

	/// <summary>
	/// Sets a document encryption algorithm.
	/// </summary>
	public void Algorithm(CryptoAlgorithm value)
	{
		algorithm = value;
	}

	public bool MetadataEncrypted()
	{
		return metadataEncrypted;
	}

	public void MetadataEncrypted(bool value)
	{
		metadataEncrypted = value;
	}

	/// <summary>
	/// Gets a key.
	/// </summary>
	public byte[] Key()
	{
		return key;
	}

	/// <summary>
	/// Sets a key.
	/// </summary>
	public void Key(byte[] value)
	{
		key = value;
	}

	/// <summary>
	/// Gets a key length.
	/// </summary>
	public int KeyLength()
	{
		return keyLength;
	}

	/// <summary>
	/// Sets a key length.
	/// </summary>
	public void KeyLength(int value)
	{
		keyLength = value;
	}

	public string Filter()
	{
		return filter;
	}

	public void Filter(string value)
	{
		filter = value;
	}

	public string SubFilter()
	{
		return subFilter;
	}

	public void SubFilter(string value)
	{
		subFilter = value;
	}

	public string Version()
	{
		return version;
	}

	public void Version(string value)
	{
		version = value;
	}

	/// <summary>
	/// Gets a Custom Security Handler. Used for custom security handlers.
	/// </summary>
	internal ICustomSecurityHandler CustomHandler()
	{
		return customHandler;
	}

	/// <summary>
	/// Sets a Custom Security Handler. Used for custom security handlers.
	/// </summary>
	internal void CustomHandler(ICustomSecurityHandler value)
	{
		customHandler = value;
	}

	/// <summary>
	/// Certificate based encryption options instance
	/// </summary>
	internal CertificateEncryptionOptions CertificateOptions()
	{
		return certificateOptions;
	}

	internal void CertificateOptions(CertificateEncryptionOptions value)
	{
		certificateOptions = value;
	}
}
