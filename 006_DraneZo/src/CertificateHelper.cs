/*
 * Checks the extension layout of an X.509 certificate and compares byte arrays.
 * ValidateBasicConstraints throws ErrorCodeException when the certificate is not version 3, lacks
 * the looked-up extension, has that extension marked non-critical, or when the parsed ASN.1 body
 * of the extension does not have exactly one child that decodes to the expected object identifier.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal sealed class CertificateHelper
{
	internal static void ValidateBasicConstraints(X509Certificate2 certificate)
	{
		if (certificate.Version != 3)
		{
			throw new ErrorCodeException(StringDecoder2.GetString(1581077155));
		}
		if (certificate.Extensions[StringDecoder2.GetString(1581105572)] == null)
		{
			throw new ErrorCodeException(StringDecoder2.GetString(1581077155));
		}
		if (!certificate.Extensions[StringDecoder2.GetString(1581105572)].Critical)
		{
			throw new ErrorCodeException(StringDecoder2.GetString(1581079908));
		}
		// An IOException from parsing the raw extension bytes becomes an ErrorCodeException, so
		// callers see only that one exception type. The ErrorCodeException thrown inside the try
		// is not an IOException, so it passes through unchanged.
		try
		{
			AsnElement element = new AsnElement(certificate.Extensions[StringDecoder2.GetString(1581105572)].RawData);
			if (element.GetChildCount() != 1 || !(element[0].DecodeObjectIdentifier() == StringDecoder2.GetString(1581105228)))
			{
				throw new ErrorCodeException(StringDecoder2.GetString(1581079866));
			}
		}
		catch (IOException)
		{
			throw new ErrorCodeException(StringDecoder2.GetString(1581080037));
		}
	}

	/// <summary>
	/// Two references to the same array are equal, including two nulls. A single null or a length
	/// mismatch is unequal. Otherwise the arrays are compared element by element.
	/// </summary>
	internal static bool BytesEqual(byte[] first, byte[] second)
	{
		if (first == second)
		{
			return true;
		}
		if (first == null || second == null)
		{
			return false;
		}
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}
}
