/// <summary>
/// Verifies a signature over data and reports its algorithm and key size; the verifier is
/// disposable.
/// </summary>
internal interface ISignatureVerifier : System.IDisposable
{
	bool VerifySignature(byte[] data, byte[] signature);
	DraneZo.Security.SignatureAlgorithmType GetSignatureAlgorithm();
	int GetKeySize();
}
