/*
 * Signature settings in which the hash algorithm and SignHash have setters, while Reason, Location
 * and visibility are read-only. Verify checks a byte array, and FetchOcspResponses returns lists
 * of byte-array lists.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Forms;
using DraneZo.Security;

internal interface SignatureOptions
{
	DigestHashAlgorithm HashAlgorithm();

	void SetHashAlgorithm(DigestHashAlgorithm p0);

	string Reason();
	string Location();

	bool IsVisible();

	SignHash SignHash();

	void SetSignHash(SignHash p0);

	IList<List<byte[]>> FetchOcspResponses(System.IO.Stream p0, string p1, OcspSettings p2);

	bool Verify(byte[] p0);

	SignatureAlgorithmInfo AlgorithmInfo();
}
