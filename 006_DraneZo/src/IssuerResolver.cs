/*
 * Finds the certificate that issued a given one, trying in turn a collection entry whose Subject
 * equals the certificate's Issuer, a collection entry whose key-identifier extension matches, and
 * a download from a URL read out of a certificate extension. Collection searches return the first
 * match in collection order.
 */
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

internal sealed class IssuerResolver
{
	private readonly X509Certificate2Collection certificates;

	private readonly int timeout;

	internal IssuerResolver(X509Certificate2Collection certificates, int timeout)
	{
		this.certificates = certificates;
		this.timeout = timeout;
	}

	/// <summary>
	/// True at the first stage that succeeds; downloadFailed is set only when the download threw a
	/// caught exception, so false with downloadFailed false means no source applied.
	/// </summary>
	internal bool TryResolveIssuer(X509Certificate2 certificate, out X509Certificate2 issuer, out bool downloadFailed)
	{
		issuer = null;
		downloadFailed = false;
		if (!TryFindBySubject(certificate, out issuer))
		{
			if (TryFindByKeyIdentifier(certificate, out issuer))
			{
				return true;
			}
			if (!TryDownloadIssuer(certificate, out issuer, out downloadFailed))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Null only when the matching extension holds no entries, which makes TryDownloadIssuer skip
	/// the download; otherwise a missing extension or entry gives string.Empty.
	/// </summary>
	private string GetAuthorityUrl(X509Certificate2 certificate)
	{
		string url = string.Empty;
		foreach (X509Extension extension in certificate.Extensions)
		{
			if (!(extension.Oid.Value == StringDecoder2.GetString(1581105564)))
			{
				continue;
			}
			AsnElement element = new AsnElement(extension.RawData);
			if (element.GetChildCount() == 0L)
			{
				return null;
			}
			for (int i = 0; i < element.GetChildCount(); i++)
			{
				// Each entry is read as an identifier at index 0 and an ASCII string at index 1;
				// the first entry that matches and decodes wins.
				if (element[i][0].DecodeObjectIdentifier() == StringDecoder2.GetString(1580947794) && DerHelpers.TryGetAsciiString(element[i][1], out url))
				{
					return url;
				}
			}
		}
		return string.Empty;
	}

	private X509Certificate2 DownloadCertificate(string url)
	{
		return new X509Certificate2(HttpDownloader.DownloadBytes(url, timeout));
	}

	private bool TryFindBySubject(X509Certificate2 certificate, out X509Certificate2 issuer)
	{
		issuer = null;
		foreach (X509Certificate2 item in certificates)
		{
			// Exact ordinal string comparison, so equivalent names formatted differently don't
			// match.
			if (!(item.Subject == certificate.Issuer))
			{
				continue;
			}
			issuer = item;
			return true;
		}
		return false;
	}

	private bool TryFindByKeyIdentifier(X509Certificate2 certificate, out X509Certificate2 issuer)
	{
		issuer = null;
		AsnElement element;
		X509Extension extension = certificate.Extensions[StringDecoder2.GetString(1580947829)];
		if (extension == null)
		{
			return false;
		}
		element = new AsnElement(extension.RawData);
		// Only a first element with tag byte 128 is taken as the key identifier; any other layout
		// ends this stage.
		if (element.GetChildCount() == 0L || element[0].GetTagByte() != 128)
		{
			return false;
		}
		byte[] keyIdentifier = element[0].EncodeContent();
		foreach (X509Certificate2 item in certificates)
		{
			X509Extension candidateExtension = item.Extensions[StringDecoder2.GetString(1580947717)];
			if (candidateExtension != null)
			{
				AsnElement candidate = new AsnElement(candidateExtension.RawData);
				// The candidate's whole extension content is compared byte by byte with the
				// certificate's identifier.
				if (CommonHelpers.BytesEqual(keyIdentifier, candidate.EncodeContent()))
				{
					issuer = item;
					return true;
				}
			}
		}
		return false;
	}

	private bool TryDownloadIssuer(X509Certificate2 certificate, out X509Certificate2 issuer, out bool downloadFailed)
	{
		string authorityUrl = GetAuthorityUrl(certificate);
		downloadFailed = false;
		issuer = null;
		if (authorityUrl == null)
		{
			return false;
		}
		// Only HttpRequestException, WebException and TaskCanceledException set downloadFailed;
		// other exceptions propagate.
		try
		{
			issuer = DownloadCertificate(authorityUrl);
			if (issuer != null)
			{
				return true;
			}
		}
		catch (HttpRequestException)
		{
			downloadFailed = true;
			return false;
		}
		catch (WebException)
		{
			downloadFailed = true;
			return false;
		}
		catch (TaskCanceledException)
		{
			downloadFailed = true;
			return false;
		}
		return false;
	}
}
