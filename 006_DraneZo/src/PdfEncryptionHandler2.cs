/*
 * Encrypts and decrypts PDF data one object at a time. Decryption of bytes, strings and streams
 * uses the attachment filter, and encryption uses the crypt filter, both keyed by the object
 * number and generation. Data passes through unchanged when the filter is unset or the checked
 * password equals "/Identity". Callers set the filters and the target through plain setters before
 * use. The stream methods buffer the whole stream and pass it to the byte methods.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using DraneZo;
using DraneZo.Security;

internal class PdfEncryptionHandler2 : ISecurityHandler
{
	private string title;

	private DocumentContext encryptionTarget;

	private INamedValueMap keyProvider;

	private IFilterCheck encryptionParameters;

	private DocumentEncryption cryptFilter;

	private DocumentEncryption attachmentFilter;

	private ICustomSecurityHandler cryptHandler;

	private CertificateEncryptionOptions certificateEncryptionOptions;

	public ICustomSecurityHandler CryptHandler
	{
		get
		{
			return cryptHandler;
		}
		set
		{
			cryptHandler = value;
		}
	}

	public CertificateEncryptionOptions CertificateEncryptionOptions
	{
		get
		{
			return certificateEncryptionOptions;
		}
		set
		{
			certificateEncryptionOptions = value;
		}
	}

	public DocumentContext GetEncryptionTarget()
	{
		return encryptionTarget;
	}

	public void SetEncryptionTarget(DocumentContext value)
	{
		encryptionTarget = value;
	}

	public INamedValueMap GetKeyProvider()
	{
		return keyProvider;
	}

	public void SetKeyProvider(INamedValueMap value)
	{
		keyProvider = value;
	}

	public DocumentEncryption GetCryptFilter()
	{
		return cryptFilter;
	}

	public void SetCryptFilter(DocumentEncryption value)
	{
		cryptFilter = value;
	}

	public DocumentEncryption GetAttachmentFilter()
	{
		return attachmentFilter;
	}

	public void SetAttachmentFilter(DocumentEncryption value)
	{
		attachmentFilter = value;
	}

	public string Title
	{
		get
		{
			// The title is copied from the encryption target on first read and cached. If it is
			// still null, the target is read again next time, and an unset target then throws.
			if (title == null)
			{
				title = encryptionTarget.Title;
			}
			return title;
		}
		set
		{
			title = value;
		}
	}

	/// <summary>
	/// These checks and Algorithm consult the crypt filter, not the attachment filter, and throw
	/// ConfigurationException when none is set.
	/// </summary>
	public bool CanDecryptStream(string filterName)
	{
		if (cryptFilter == null)
		{
			throw new ConfigurationException("No crypto provider present in current context");
		}
		return cryptFilter.IsStreamFilterName(filterName);
	}

	public bool CanDecryptString(string filterName)
	{
		if (cryptFilter == null)
		{
			throw new ConfigurationException("No crypto provider present in current context");
		}
		return cryptFilter.IsStringFilterName(filterName);
	}

	public IFilterCheck EncryptionParameters
	{
		get
		{
			return encryptionParameters;
		}
	}

	public void SetEncryptionParameters(IFilterCheck value)
	{
		encryptionParameters = value;
	}

	public CryptoAlgorithm Algorithm
	{
		get
		{
			if (cryptFilter == null)
			{
				throw new ConfigurationException(StringDecoder2.GetString(1581118282));
			}
			return cryptFilter.GetAlgorithm();
		}
	}

	/// <summary>
	/// True only when an attachment filter is set, so decryption would act; the setter discards its
	/// value.
	/// </summary>
	public virtual bool IsEnabled
	{
		get
		{
			return attachmentFilter != null;
		}
		set
		{
		}
	}

	internal static byte[] GenerateDocumentId()
	{
		// Takes millisecond timestamps before and after creating the hasher, subtracting a fixed
		// tick offset and dividing by 10000 ticks per millisecond.
		long startMillis = (DateTime.Now.Ticks - 621355968000000000L) / 10000L;
		HashAlgorithm hashAlgorithm = DigestAlgorithms.CreateHashAlgorithm(DigestHashAlgorithm.Sha512);
		long currentMillis = (DateTime.Now.Ticks - 621355968000000000L) / 10000L;
		int randomValue = SecureStrings.NextInt(0, int.MaxValue);
		// The seed joins the later time, a separator, a random int and the earlier time; its
		// SHA-512 digest is a 64-byte ID.
		string seed = string.Concat(new string[5]
		{
			currentMillis.ToString(),
			StringDecoder2.GetString(1580665414),
			((long)randomValue).ToString(),
			StringDecoder2.GetString(1580665414),
			startMillis.ToString()
		});
		return hashAlgorithm.ComputeHash(PdfUtility.ToByteArray(seed));
	}

	public byte[] DecryptBytes(byte[] source, int? num, int? gen)
	{
		if (attachmentFilter == null)
		{
			return source;
		}
		// If either the number or the generation is null, the filter is not called and the bytes
		// come back as given.
		if (num.HasValue && gen.HasValue)
		{
			return attachmentFilter.DecryptBytes(source, num.Value, gen.Value);
		}
		return source;
	}

	public string DecryptString(string source, bool p, int? num, int? gen)
	{
		// The single & evaluates both operands; "#DefaultCryptFilter" with p set is returned
		// as-is.
		if (source == "#DefaultCryptFilter" & p)
		{
			return source;
		}
		if (attachmentFilter == null || !num.HasValue || !gen.HasValue)
		{
			return source;
		}
		// This compares the attachment filter's user password, while DecryptStream compares its
		// owner password.
		if (GetAttachmentFilter().GetUserPassword() == "/Identity")
		{
			return source;
		}
		return PdfUtility.BytesToLatin1String(attachmentFilter.DecryptBytes(PdfUtility.ToByteArray(source), num.Value, gen.Value));
	}

	public Stream DecryptStream(Stream source, IStreamObject parent)
	{
		if (attachmentFilter == null)
		{
			return source;
		}
		if (GetAttachmentFilter().GetOwnerPassword() == "/Identity")
		{
			return source;
		}
		try
		{
			// Rewinding means the whole stream is processed regardless of its position. Read is
			// repeated because one call may return fewer bytes than asked.
			source.Seek(0L, SeekOrigin.Begin);
			byte[] array = new byte[source.Length];
			for (int offset = 0, read; offset < array.Length && (read = source.Read(array, offset, array.Length - offset)) > 0; offset += read) { }
			// If the parent's PDF value lacks a number or generation, DecryptBytes returns the
			// buffer undecrypted.
			MemoryStream memoryStream = new MemoryStream(DecryptBytes(array, parent.GetPdfValue().Number, parent.GetPdfValue().Generation));
			memoryStream.Seek(0L, SeekOrigin.Begin);
			return memoryStream;
		}
		catch (OutOfMemoryException)
		{
			throw new NotImplementedException(StringDecoder2.GetString(1581118332));
		}
	}

	public byte[] EncryptBytes(byte[] source, IStreamObject parent)
	{
		// With no PDF value, there is no object number or generation, so the bytes pass through
		// unencrypted.
		if (cryptFilter == null || parent.GetPdfValue() == null)
		{
			return source;
		}
		return cryptFilter.EncryptBytes(source, parent.GetPdfValue().Number, parent.GetPdfValue().Generation);
	}

	public string EncryptString(string source, IStreamObject parent)
	{
		if (cryptFilter == null)
		{
			return source;
		}
		if (GetCryptFilter().GetUserPassword() == "/Identity")
		{
			return source;
		}
		byte[] bytes = PdfUtility.ToByteArray(source);
		return PdfUtility.BytesToLatin1String(EncryptBytes(bytes, parent));
	}

	public Stream EncryptStream(Stream source, IStreamObject parent)
	{
		if (cryptFilter == null)
		{
			return source;
		}
		if (GetCryptFilter().GetOwnerPassword() == "/Identity")
		{
			return source;
		}
		try
		{
			source.Seek(0L, SeekOrigin.Begin);
			byte[] array = new byte[source.Length];
			// This is the same full-buffer read as DecryptStream, after which EncryptBytes applies
			// the crypt filter.
			for (int offset = 0, read; offset < array.Length && (read = source.Read(array, offset, array.Length - offset)) > 0; offset += read) { }
			MemoryStream memoryStream = new MemoryStream(EncryptBytes(array, parent));
			memoryStream.Seek(0L, SeekOrigin.Begin);
			return memoryStream;
		}
		catch (OutOfMemoryException)
		{
			throw new NotImplementedException(StringDecoder2.GetString(1581118251));
		}
	}
}
