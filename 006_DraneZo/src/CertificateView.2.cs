using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;

internal sealed class CertificateView
{
	private readonly dgj certificate;

	internal CertificateView(dgj certificate)
	{
		this.certificate = certificate;
	}

	/// <summary>
	/// Parse failures raised as InvalidCastException or ArgumentException are rethrown as
	/// DerDecodeException with the cause as inner exception, so callers need to catch one type.
	/// </summary>
	internal CertificateView(Stream stream)
	{
		try
		{
			this.certificate = new dgj(stream);
		}
		catch (InvalidCastException ex)
		{
			throw new DerDecodeException(StringTable5.Lookup(-844311327), ex);
		}
		catch (ArgumentException ex)
		{
			throw new DerDecodeException(StringTable5.Lookup(-844311327), ex);
		}
	}

	internal int GetVersion()
	{
		return certificate.bazm.ebgk();
	}

	internal string GetAlgorithmOid()
	{
		return certificate.bazn.cuxb.ebgj();
	}

	internal byte[] GetPublicKey()
	{
		return certificate.bazn.cuxc;
	}

	internal string GetIssuerUniqueId()
	{
		if (certificate.bazo != null)
		{
			return certificate.bazo.ToString();
		}
		return null;
	}

	/// <summary>
	/// Returns -1 when bazp is absent.
	/// </summary>
	internal int GetPathLength()
	{
		if (certificate.bazp != null)
		{
			return certificate.bazp.ebgk();
		}
		return -1;
	}

	/// <summary>
	/// Returns an empty array, not null, when bazp is absent.
	/// </summary>
	internal byte[] GetKeyIdentifier()
	{
		if (certificate.bazp != null)
		{
			return certificate.bazp.ebfw();
		}
		return new byte[0];
	}

	/// <summary>
	/// Returns false unless bazq is present and tagged as an ASN.1 BOOLEAN. Any nonzero value
	/// counts as true.
	/// </summary>
	internal bool IsCritical()
	{
		if (certificate.bazq != null && certificate.bazq.ebgg() == Asn1Tag.Boolean)
		{
			return certificate.bazq.ebgk() != 0;
		}
		return false;
	}

	internal X509ExtensionCollection GetExtensions()
	{
		return certificate.bazs();
	}

	/// <summary>
	/// Checks run in order and the first failure throws. A null keyUsages or a missing issuer id
	/// skips the second check. Null extensions or a null required list skips the third. Every
	/// present extension must appear in the required list, but not the reverse.
	/// </summary>
	internal void Validate(List<string> certificateUsages, IList<string> keyUsages, IList<X509Extension> requiredX509Extensions)
	{
		if (!certificateUsages.Contains(GetAlgorithmOid()))
		{
			throw new DerDecodeException(string.Format(StringTable5.Lookup(-844311303), 128));
		}
		if (keyUsages != null && GetIssuerUniqueId() != null && !keyUsages.Contains(GetIssuerUniqueId()))
		{
			throw new DerDecodeException(string.Format(StringTable5.Lookup(-844311381), 256));
		}
		if (GetExtensions() != null && requiredX509Extensions != null)
		{
			X509ExtensionEnumerator enumerator = GetExtensions().GetEnumerator();
			while (enumerator.MoveNext())
			{
				X509Extension current = enumerator.Current;
				if (!requiredX509Extensions.Contains(current))
				{
					throw new DerDecodeException(string.Format(StringTable5.Lookup(-844311216), 8388608));
				}
			}
		}
		// The public key must be exactly 20 bytes.
		if (20 != GetPublicKey().Length)
		{
			throw new DerDecodeException(string.Format(StringTable5.Lookup(-844311294), 4));
		}
	}

	internal byte[] GetRawData()
	{
		return certificate.bazt().ebga();
	}
}
