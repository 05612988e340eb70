/*
 * Builds a crypto engine from an encryption dictionary, a file identifier and one of three setups:
 * a key length with an open password, an explicit algorithm, or a custom handler. It then forwards
 * byte encryption, decryption and password checks to that engine. Every constructor fills a
 * CryptoSettingsBuilder and hands it to CryptoFactory, and the getters read values back from the
 * engine's settings. The static Create chooses the key length and handler by comparing one
 * dictionary entry's string form against three fixed strings. It falls back to a caller-supplied
 * custom handler and throws NotSupportedException when neither applies.
 */
using System;
using DraneZo;
using DraneZo.Security;

internal sealed class EncryptionContext
{
	/// <summary>
	/// Built once per instance; every getter and every byte or password operation goes through this
	/// engine.
	/// </summary>
	private readonly CryptoEngine m_securityHandler;

	/// <summary>
	/// Both the dictionary and its DocumentInfo must be non-null, whereas the internal constructors
	/// check only the dictionary. The key length comes from the caller or from Create.
	/// </summary>
	public EncryptionContext(INodeInfo encryptionDictionary, byte[] fileId, int keyLengthBytes, string openPassword, ICustomSecurityHandler customSecurityHandler)
	{
		if (encryptionDictionary == null)
		{
			throw new ArgumentNullException(StringDecoder.Decode(-1297111199));
		}
		if (encryptionDictionary.DocumentInfo() == null)
		{
			throw new ArgumentNullException(StringDecoder.Decode(-1297111188));
		}
		CryptoSettingsBuilder securityHandlerBuilder = new CryptoSettingsBuilder();
		securityHandlerBuilder.SetFileId(fileId);
		securityHandlerBuilder.SetEncryptionDictionary(encryptionDictionary);
		securityHandlerBuilder.SetOpenPassword(openPassword);
		securityHandlerBuilder.SetKeyLengthBytes(keyLengthBytes);
		securityHandlerBuilder.SetCustomSecurityHandler(customSecurityHandler);
		m_securityHandler = CryptoFactory.CreateEngine(securityHandlerBuilder);
	}

	/// <summary>
	/// Sets an explicit algorithm and leaves the password, key length and custom handler unset on
	/// the builder.
	/// </summary>
	internal EncryptionContext(INodeInfo encryptionDictionary, byte[] fileId, CryptoAlgorithm cryptoAlgorithm)
	{
		if (encryptionDictionary == null)
		{
			throw new ArgumentNullException(StringDecoder.Decode(-1297111261));
		}
		CryptoSettingsBuilder securityHandlerBuilder = new CryptoSettingsBuilder();
		securityHandlerBuilder.SetEncryptionDictionary(encryptionDictionary);
		securityHandlerBuilder.SetFileId(fileId);
		securityHandlerBuilder.SetCryptoAlgorithm(cryptoAlgorithm);
		m_securityHandler = CryptoFactory.CreateEngine(securityHandlerBuilder);
	}

	/// <summary>
	/// Forces CryptoAlgorithm.Custom together with the given handler.
	/// </summary>
	internal EncryptionContext(INodeInfo encryptionDictionary, byte[] fileId, ICustomSecurityHandler customSecurityHandler)
	{
		if (encryptionDictionary == null)
		{
			throw new ArgumentNullException(StringDecoder.Decode(-1297111250));
		}
		CryptoSettingsBuilder securityHandlerBuilder = new CryptoSettingsBuilder();
		securityHandlerBuilder.SetEncryptionDictionary(encryptionDictionary);
		securityHandlerBuilder.SetFileId(fileId);
		securityHandlerBuilder.SetCryptoAlgorithm(CryptoAlgorithm.Custom);
		securityHandlerBuilder.SetCustomSecurityHandler(customSecurityHandler);
		m_securityHandler = CryptoFactory.CreateEngine(securityHandlerBuilder);
	}

	/// <summary>
	/// Reads the key length in bytes from the engine settings, for example the value Create picked.
	/// </summary>
	public int GetPermissions()
	{
		return m_securityHandler.GetSettings().GetKeyLengthBytes();
	}

	public INodeInfo GetDocument()
	{
		return m_securityHandler.GetSettings().GetEncryptionDictionary();
	}

	public CryptoAlgorithm GetAlgorithm()
	{
		return m_securityHandler.GetSettings().GetCryptoAlgorithm();
	}

	public byte[] GetKey()
	{
		return m_securityHandler.GetSettings().GetFileId();
	}

	public string GetOwnerPassword()
	{
		return m_securityHandler.GetSettings().GetOwnerPassword();
	}

	public string GetUserPassword()
	{
		return m_securityHandler.GetSettings().GetUserPassword();
	}

	public string GetSecurityFilter()
	{
		return m_securityHandler.GetSettings().GetSecurityFilter();
	}

	/// <summary>
	/// On any of the three accepted strings, the custom handler argument is ignored and null is
	/// passed on.
	/// </summary>
	internal static EncryptionContext Create(INodeInfo document, byte[] fileId, string openPassword, ICustomSecurityHandler customSecurityHandler)
	{
		if (document == null)
		{
			throw new ArgumentNullException(StringDecoder.Decode(-1297111243));
		}
		IDictionaryNode dictionary = document.DocumentInfo();
		IPdfObject pdfObject = dictionary.GetValue(StringDecoder.Decode(-1297996903));
		if (pdfObject == null)
		{
			// A missing entry fails before any engine is built, with the message formatted over an
			// empty string.
			throw new NotSupportedException(string.Format(StringDecoder.Decode(-1297115556), string.Empty));
		}
		string objectValue = pdfObject.ToString();
		if (objectValue == StringDecoder.Decode(-1297115527))
		{
			// This match and the one tested further down both build with key length 0 and no
			// custom handler.
			return new EncryptionContext(document, fileId, 0, openPassword, null);
		}
		if (objectValue == StringDecoder.Decode(-1297242637))
		{
			IPdfObject pdfObject2 = dictionary.GetValue(StringDecoder.Decode(-1297754905));
			// In this branch the second entry is mandatory: if it is absent or IsDefault() is
			// false, NotSupportedException is thrown with no message.
			if (pdfObject2 == null || !pdfObject2.IsDefault())
			{
				throw new NotSupportedException();
			}
			EncryptionContext result;
			try
			{
				int num2 = pdfObject2.GetFilter().GetIntValue();
				result = new EncryptionContext(document, fileId, num2, openPassword, null);
			}
			catch (InvalidPasswordException)
			{
				// If reading the signed value or building with it threw InvalidPasswordException,
				// this retries once with ToPermissions of the unsigned value. A second failure
				// propagates to the caller.
				int num3 = ToPermissions(pdfObject2.GetFilter().GetUIntValue());
				result = new EncryptionContext(document, fileId, num3, openPassword, null);
			}
			return result;
		}
		if (objectValue == StringDecoder.Decode(-1297115575))
		{
			return new EncryptionContext(document, fileId, 0, openPassword, null);
		}
		if (customSecurityHandler == null)
		{
			throw new NotSupportedException(string.Format(StringDecoder.Decode(-1297115556), objectValue));
		}
		IPdfObject pdfObject3 = dictionary.GetValue(StringDecoder.Decode(-1297754905));
		// With a custom handler the same entry is optional; if it is missing or not IsDefault(),
		// key length 0 is used.
		if (pdfObject3 == null || !pdfObject3.IsDefault())
		{
			return new EncryptionContext(document, fileId, 0, openPassword, customSecurityHandler);
		}
		return new EncryptionContext(document, fileId, pdfObject3.GetFilter().GetIntValue(), openPassword, customSecurityHandler);
	}

	/// <summary>
	/// Keeps bits 0-11 and subtracts 4096, giving a result in -4096..-1. For example, 0xFFFFF0C0
	/// keeps 0x0C0 = 192, and 192u - 4096u wraps, which casts to -3904.
	/// </summary>
	private static int ToPermissions(uint value)
	{
		value = LowBits(value);
		return (int)(value - 4096u);
	}

	/// <summary>
	/// Shifting a uint left and then right by 20 clears its top 20 bits, because right shifts on
	/// unsigned values fill with zeros.
	/// </summary>
	private static uint LowBits(uint value)
	{
		return value << 20 >> 20;
	}

	public byte[] DecryptBytes(byte[] bytes, int start, int end)
	{
		return m_securityHandler.DecryptBytes(bytes, start, end);
	}

	public byte[] EncryptBytes(byte[] bytes, int start, int end)
	{
		return m_securityHandler.EncryptBytes(bytes, start, end);
	}

	public bool IsOwnerPassword(string password)
	{
		return m_securityHandler.IsOwnerPassword(password);
	}

	public bool IsUserPassword(string password)
	{
		return m_securityHandler.IsUserPassword(password);
	}
}
