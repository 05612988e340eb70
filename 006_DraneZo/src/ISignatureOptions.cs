/*
 * Signature settings contract covering digest algorithm and sign-hash choices, reason and contact
 * strings, an LTV flag, OCSP response retrieval and signature validation.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;

internal interface ISignatureOptions
{
	DraneZo.DigestHashAlgorithm GetDigestAlgorithm();
	void SetDigestAlgorithm(DraneZo.DigestHashAlgorithm algorithm);
	string GetReason();
	string GetContactInfo();
	bool IsLtvEnabled();
	DraneZo.Forms.SignHash GetSignHash();
	void SetSignHash(DraneZo.Forms.SignHash signHash);
	/// <summary>
	/// Returns a list of byte-array lists from a stream, a name and OCSP settings.
	/// </summary>
	IList<List<byte[]>> FetchOcspResponses(Stream stream, string name, DraneZo.OcspSettings settings);
	bool ValidateSignature(byte[] data, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
	/// <summary>
	/// Takes the same inputs as the overload above plus an explicit X509 certificate; both report
	/// details through the out result.
	/// </summary>
	bool ValidateSignature(byte[] data, X509Certificate2 certificate, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
	DraneZo.Security.SignatureAlgorithmInfo GetSignatureAlgorithmInfo();
}
