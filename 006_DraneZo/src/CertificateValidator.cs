/*
 * Checks whether an X.509 certificate has been revoked, using OCSP, a downloaded CRL, or both, as
 * the validation options choose. Validate first handles the disabled mode and the optional chain
 * check, then dispatches on the method: Auto tries OCSP and falls back to CRL, while All runs both
 * and merges the outcomes. Each check returns a ValidationResult whose status is Valid, Invalid or
 * Undefined; Undefined covers missing addresses, an unresolved issuer, network failures and
 * timeouts. Both checks reverse the bytes from GetSerialNumber, which .NET returns in
 * little-endian order, before comparing them with serials read from responses.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using DraneZo.Security;
using System.Text;
using DraneZo;

internal sealed class CertificateValidator {
	private readonly DraneZo.Security.ValidationOptions options;
	private readonly IssuerResolver issuerResolver;
	/// <summary>
	/// Consulted only when the options ask for a chain check, and always before any revocation
	/// lookup.
	/// </summary>
	private readonly CertificateChainBuilder chainBuilder;
	internal CertificateValidator(DraneZo.Security.ValidationOptions validationOptions, IssuerResolver resolver, CertificateChainBuilder builder) {
		options = validationOptions;
		issuerResolver = resolver;
		chainBuilder = builder;
	}
	/// <summary>
	/// Order matters here. Mode None returns Undefined before anything else, so no chain check or
	/// network request happens. A failed chain check also returns Undefined, without any revocation
	/// lookup.
	/// </summary>
	internal DraneZo.Security.ValidationResult Validate(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate) {
		if (options.ValidationMode == DraneZo.Security.ValidationMode.None) {
			DraneZo.Security.ValidationResult skipped = new DraneZo.Security.ValidationResult();
			skipped.SetStatus(DraneZo.Security.ValidationStatus.Undefined);
			return skipped;
		}
		if (options.CheckCertificateChain && !chainBuilder.IsChainValid(certificate)) {
			DraneZo.Security.ValidationResult broken = new DraneZo.Security.ValidationResult();
			broken.SetStatus(DraneZo.Security.ValidationStatus.Undefined);
			return broken;
		}
		// A method outside the four cases falls through to a default-constructed result, on which
		// no status is set here.
		switch(options.ValidationMethod) {case DraneZo.Security.ValidationMethod.Auto:
		return ValidateAuto(certificate);
		case DraneZo.Security.ValidationMethod.All:
		return ValidateAll(certificate);
		case DraneZo.Security.ValidationMethod.Ocsp:
		return ValidateOcsp(certificate);
		case DraneZo.Security.ValidationMethod.Crl:
		return ValidateCrl(certificate);default:break;}
		return new DraneZo.Security.ValidationResult();}
	private DraneZo.Security.ValidationResult ValidateAll(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate) {
		// Both lookups are attempted before any decision, so All contacts both sources even when
		// the first one already settles the outcome.
		DraneZo.Security.ValidationResult crlResult = ValidateCrl(certificate);
		DraneZo.Security.ValidationResult ocspResult = ValidateOcsp(certificate);
		// Valid needs both results to be Valid. For example, CRL Valid with OCSP Undefined skips
		// this test and the Invalid test, then returns Undefined carrying the OCSP message.
		if (crlResult.Status == DraneZo.Security.ValidationStatus.Valid) {
			if (ocspResult.Status == DraneZo.Security.ValidationStatus.Valid) {
				DraneZo.Security.ValidationResult valid = new DraneZo.Security.ValidationResult();
				valid.SetStatus(DraneZo.Security.ValidationStatus.Valid);
				return valid;
			}
		}
		if (crlResult.Status == DraneZo.Security.ValidationStatus.Invalid || ocspResult.Status == DraneZo.Security.ValidationStatus.Invalid) {
			DraneZo.Security.ValidationResult invalid = new DraneZo.Security.ValidationResult();
			invalid.SetStatus(DraneZo.Security.ValidationStatus.Invalid);
			// When both results are Invalid, the CRL message is the one kept.
			invalid.SetMessage(crlResult.Status == DraneZo.Security.ValidationStatus.Invalid ? crlResult.Message : ocspResult.Message);
			return invalid;
		}
		if (crlResult.Status == DraneZo.Security.ValidationStatus.Undefined || ocspResult.Status == DraneZo.Security.ValidationStatus.Undefined) {
			DraneZo.Security.ValidationResult undefined = new DraneZo.Security.ValidationResult();
			undefined.SetStatus(DraneZo.Security.ValidationStatus.Undefined);
			undefined.SetMessage(crlResult.Status == DraneZo.Security.ValidationStatus.Undefined ? crlResult.Message : ocspResult.Message);
			return undefined;
		}
		// Reached for any pair not caught above, such as a status other than these three.
		return new DraneZo.Security.ValidationResult();
	}
	private DraneZo.Security.ValidationResult ValidateAuto(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate) {
		// OCSP goes first. CRL is tried only when OCSP returns Undefined, so a definite Valid or
		// Invalid from OCSP ends the check.
		DraneZo.Security.ValidationResult ocspResult = ValidateOcsp(certificate);
		if (ocspResult.Status != DraneZo.Security.ValidationStatus.Undefined) {
			return ocspResult;
		}
		DraneZo.Security.ValidationResult crlResult = ValidateCrl(certificate);
		if (crlResult.Status != DraneZo.Security.ValidationStatus.Undefined) {
			return crlResult;
		}
		DraneZo.Security.ValidationResult undefined = new DraneZo.Security.ValidationResult();
		undefined.SetStatus(DraneZo.Security.ValidationStatus.Undefined);
		// The two earlier messages go into the template as its first and second format arguments.
		undefined.SetMessage(string.Format(StringDecoder2.GetString(1580945599), (object)ocspResult.Message, (object)crlResult.Message));
		return undefined;
	}
	/// <summary>
	/// Returns an empty string when the certificate has no such extension or the marker is absent.
	/// The address runs from the first marker for the length encoded just before it; if that length
	/// does not fit, everything to the end of the raw bytes is kept, minus trailing NUL and
	/// line-break characters.
	/// </summary>
	private string GetCrlUrl(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate) {
		// The extension collection indexer yields null when no extension matches the key.
		System.Security.Cryptography.X509Certificates.X509Extension extension = certificate.Extensions[StringDecoder2.GetString(1580946253)];
		if (extension == null) {
			return string.Empty;
		}
		byte[] rawData = extension.RawData;
		// ASCII decoding gives one char per byte, so an index found in text also indexes rawData.
		string text = System.Text.Encoding.ASCII.GetString(rawData);
		int start = text.IndexOf(StringDecoder2.GetString(1580367192), System.StringComparison.OrdinalIgnoreCase);
		if (start >= 0) {
			// The length comes from the byte just before the marker, but only when the byte two
			// before it is one of the two listed values; start > 1 keeps start - 2 in range. For
			// example, bytes 0x86 then 0x18 before the marker give a length of 24.
			int length = start > 1 && (rawData[start - 2] == 0x86 || rawData[start - 2] == 0x81) ? rawData[start - 1] : 0;
			if (length > 0 && start + length <= text.Length) {
				return text.Substring(start, length);
			}
			return text.Substring(start).TrimEnd(new char[]{'\0', '\r', '\n'});
		}
		return string.Empty;
	}
	/// <summary>
	/// Scans the extensions for the one with a fixed OID and returns the first entry whose method
	/// OID matches and whose location reads as ASCII. If that extension has no children, the scan
	/// stops at once with an empty string, and later extensions are not looked at.
	/// </summary>
	public static string GetOcspUrl(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate) {
		string value = string.Empty;

		foreach (System.Security.Cryptography.X509Certificates.X509Extension extension in certificate.Extensions) {
			if (extension.Oid.Value != StringDecoder2.GetString(1581105564)) {
				continue;
			}

			AsnElement accessInfo = new AsnElement(extension.RawData);
			if (accessInfo.GetChildCount() == 0L) {
				return string.Empty;
			}
			for (int index = 0; index < accessInfo.GetChildCount(); index++)
			{
				// Each child is read as a pair. Element 0 is compared as an OID, and element 1
				// must read as an ASCII string; a child failing either test is skipped.
				if (accessInfo[index][0].DecodeObjectIdentifier() == StringDecoder2.GetString(1581107083) && DerHelpers.TryGetAsciiString(accessInfo[index][1], out value))
				{
					return value;
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// A completed CRL check gives Invalid when revoked, or else Valid with an empty message. An
	/// incomplete check gives Undefined, with an extra suffix on the message when the failure came
	/// from the network.
	/// </summary>
	private DraneZo.Security.ValidationResult ValidateCrl(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate) {
		bool revoked, networkError;
		DraneZo.Security.ValidationResult result;
		if (CheckCrl(certificate, out revoked, out networkError)) {
			result = new DraneZo.Security.ValidationResult();
			result.SetStatus(revoked ? DraneZo.Security.ValidationStatus.Invalid : DraneZo.Security.ValidationStatus.Valid);
			result.SetMessage(revoked ? StringDecoder2.GetString(1580946269) : string.Empty);
		} else {
			result = new DraneZo.Security.ValidationResult();
			result.SetStatus(DraneZo.Security.ValidationStatus.Undefined);
			string message = StringDecoder2.GetString(1580946293);
			result.SetMessage(networkError ? message + StringDecoder2.GetString(1580946209) : message);
		}
		return result;
	}
	private DraneZo.Security.ValidationResult ValidateOcsp(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate) {
		DraneZo.Security.ValidationResult result = new DraneZo.Security.ValidationResult();
		OcspResponseItem status;
		// With no OCSP address the result is Undefined, and nothing is contacted.
		string url = GetOcspUrl(certificate);
		if (url == string.Empty) {
			result = new DraneZo.Security.ValidationResult();
			result.SetStatus(DraneZo.Security.ValidationStatus.Undefined);
			result.SetMessage(StringDecoder2.GetString(1580946305));
			return result;
		}
		System.Security.Cryptography.X509Certificates.X509Certificate2 issuer;
		bool resolveError;
		// The request needs the issuer. If it can't be resolved, resolveError picks which of two
		// messages goes with the Undefined status.
		if(!issuerResolver.TryResolveIssuer(certificate, out issuer, out resolveError)) {
			result = new DraneZo.Security.ValidationResult();
			result.SetStatus(DraneZo.Security.ValidationStatus.Undefined);
			if (!resolveError) {
				result.SetMessage(StringDecoder2.GetString(1580946355));
			}
			else {
				result.SetMessage(StringDecoder2.GetString(1580945921));
			}
			return result;
		}
		OcspClient client = new OcspClient(new DraneZo.OcspSettings(url) {RequestTimeout = options.RequestTimeout});
		byte[] serial = certificate.GetSerialNumber();
		// Reversed into big-endian order so it can be compared byte for byte with the serials held
		// in response entries.
		Array.Reverse(serial);
		try {
			CertificateWrapper response = client.SendOcspRequest(certificate, issuer);

			// A response with no entries yields Undefined.
			if (response.GetExtensions().Length == 0) {
				result = new DraneZo.Security.ValidationResult();
				result.SetStatus(DraneZo.Security.ValidationStatus.Undefined);
				result.SetMessage(StringDecoder2.GetString(1580946078));
				return result;
			}

			// Only the first entry whose bytes equal the serial decides the result. If no entry
			// matches, or its status is none of the three handled types, the default result
			// created at the start is returned.
			foreach (CertificateView entry in response.GetExtensions()) {
				if (CommonHelpers.BytesEqual(entry.GetPublicKey().GetBytes(), serial)) {
					status = entry.GetSignature();
					if (status is SourceAdapter3) {
						result = new DraneZo.Security.ValidationResult();
						result.SetStatus(DraneZo.Security.ValidationStatus.Invalid);
						result.SetMessage(StringDecoder2.GetString(1580946269));
						break;
					}

					if (status is UnknownStatus) {
						result = new DraneZo.Security.ValidationResult();
						result.SetStatus(DraneZo.Security.ValidationStatus.Undefined);
						result.SetMessage(StringDecoder2.GetString(1580948805));
						break;
					}

					if (!(status is GoodStatus)) {
						break;
					}

					result = new DraneZo.Security.ValidationResult();
					result.SetStatus(DraneZo.Security.ValidationStatus.Valid);
					result.SetMessage(string.Empty);
					break;
				}
			}
		}
		catch (WebException) {
			result = new DraneZo.Security.ValidationResult();
			result.SetStatus(DraneZo.Security.ValidationStatus.Undefined);
			result.SetMessage(StringDecoder2.GetString(1580948744));
		}
		catch (TaskCanceledException) {
			result = new DraneZo.Security.ValidationResult();
			result.SetStatus(DraneZo.Security.ValidationStatus.Undefined);
			result.SetMessage(StringDecoder2.GetString(1580948744));
		}
		return result;
	}
	/// <summary>
	/// Returns false only when the data is null; otherwise true, meaning the list was read. revoked
	/// is set when the serial equals the first element of any entry under the selected child.
	/// </summary>
	private bool CheckCrl(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, byte[] crlData, out bool revoked) {
		revoked = false;
		if (crlData == null) {
			return false;
		}
		byte[] serial = certificate.GetSerialNumber();
		System.Array.Reverse(serial);
		AsnElement crl = new AsnElement(crlData);
		AsnElement entries = crl[StringDecoder2.GetString(1580948950)];
		for (int index = 0; index < entries.GetChildCount(); index++) {
			byte[] entrySerial = entries[index][0].EncodeContent();
			if (CommonHelpers.BytesEqual(serial, entrySerial)) {
				revoked = true;
				return true;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns true only when a CRL was downloaded and scanned. networkError is set only by the
	/// three caught exceptions, so a missing address or a null download returns false with
	/// networkError still false.
	/// </summary>
	private bool CheckCrl(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, out bool revoked, out bool networkError) {
		bool result;
		revoked = false;
		networkError = false;
		string url = GetCrlUrl(certificate);
		if (url == string.Empty) {
			return false;
		}
		try {
			byte[] crlData = DownloadCrl(url);
			if (crlData != null) {
				result = CheckCrl(certificate, crlData, out revoked);
			}
			else {
				result = false;
			}
		}
		catch (WebException) {
			networkError = true;
			result = false;
		}
		catch (HttpRequestException) {
			networkError = true;
			result = false;
		}
		catch (TaskCanceledException) {
			networkError = true;
			result = false;
		}
		return result;
	}
	private byte[] DownloadCrl(string url) {
		return HttpDownloader.DownloadBytes(url, options.RequestTimeout);
	}
}
