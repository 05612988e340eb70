/*
 * Wraps a parsed certificate container and exposes its signature and encoded bytes. It can also
 * decrypt the signature content into key information through a supplied wrapper factory.
 */
using System;
using System.IO;

internal sealed class ContentEnvelope
{
	private CertificateContainer container;

	public ContentEnvelope(CertificateContainer c)
	{
		container = c;
	}

	public ContentEnvelope(byte[] c)
		: this(Parse(c))
	{
	}

	/// <summary>
	/// Every parse failure is rethrown as a StreamFormatException that keeps the cause.
	/// </summary>
	private static CertificateContainer Parse(byte[] c)
	{
		try
		{
			return CertificateContainer.FromObject(c);
		}
		catch (ArgumentException ex)
		{
			throw new StreamFormatException("CMS error: " + ex.Message, ex);
		}
		catch (Exception ex2)
		{
			throw new StreamFormatException("CMS error: " + ex2.Message, ex2);
		}
	}

	public CertificateContainer GetData()
	{
		return container;
	}

	public byte[] GetRawBytes()
	{
		return container.GetSignatureBytes();
	}

	public byte[] GetEncodedBytes()
	{
		return container.ToBytes();
	}

	public EncryptedKeyInfo Unwrap(IWrapperFactory c)
	{
		try
		{
			// The issuer selects the wrapper, which opens a read-only view of the signature bytes.
			// The fully read result is then parsed, and any failure becomes ProcessingException6.
			IRandomAccess access = c.Wrap(container.GetIssuer()).Open(new MemoryStream(container.GetSignatureBytes(), false));
			byte[] o;
			using (access.Stream())
			{
				o = StreamUtil.ReadAll(access.Stream());
			}

			return EncryptedKeyInfo.FromObject(o);
		}
		catch (Exception ex)
		{
			throw new ProcessingException6("PKCS7/CAdES error: " + ex.Message, ex);
		}
	}
}
