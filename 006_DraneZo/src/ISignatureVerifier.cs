/// <summary>
/// Disposable verifier that checks data bytes against a signature and reports its algorithm and key
/// size.
/// </summary>
internal interface ISignatureVerifier : System.IDisposable

{
	bool Verify(byte[] data, byte[] signature);

	DraneZo.Security.SignatureAlgorithmType GetAlgorithm();

	int GetKeySize();

}
