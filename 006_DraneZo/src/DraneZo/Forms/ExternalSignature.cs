/*
 * Holds an X.509 certificate, given directly or as base64 bytes, and installs a PKCS#7 handler as
 * the signature handler; the digest-algorithm constructors always make a detached handler, while
 * the others take detachment as given.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace DraneZo.Forms
{
	public class ExternalSignature : Signature
	{
		public readonly X509Certificate2 Certificate;

		public ExternalSignature(X509Certificate2 certificate, DigestHashAlgorithm digestHashAlgorithm)
		{
			Certificate = certificate;
			// Detached is fixed to true here, and only the digest-algorithm overloads set the
			// digest.
			Pkcs7Handler handler = new Pkcs7Handler(true);
			handler.SetDigestAlgorithm(digestHashAlgorithm);
			signatureHandler = handler;
		}

		public ExternalSignature(X509Certificate2 certificate, bool detached)
		{
			Certificate = certificate;
			signatureHandler = new Pkcs7Handler(detached);
		}

		public ExternalSignature(string base64, bool detached)
		{
			// Convert.FromBase64String throws FormatException on invalid base64 before any handler
			// is created.
			Certificate = new X509Certificate2(Convert.FromBase64String(base64));
			signatureHandler = new Pkcs7Handler(detached);
		}

		public ExternalSignature(string base64, DigestHashAlgorithm digestHashAlgorithm)
		{
			Certificate = new X509Certificate2(Convert.FromBase64String(base64));
			Pkcs7Handler handler = new Pkcs7Handler(true);
			handler.SetDigestAlgorithm(digestHashAlgorithm);
			signatureHandler = handler;
		}
	}
}
