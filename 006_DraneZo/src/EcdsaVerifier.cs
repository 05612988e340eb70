/// <summary>
/// Verifies a precomputed hash against a signature using an ECDsa key that it takes ownership of
/// and disposes in Dispose.
/// </summary>
internal sealed class EcdsaVerifier : ISignatureVerifier, System.IDisposable
{
    private readonly System.Security.Cryptography.ECDsa key;

    internal EcdsaVerifier(System.Security.Cryptography.ECDsa key)
    {
        this.key = key;
    }

    public bool VerifySignature(byte[] hash, byte[] signature)
    {
        // The signature is first normalized by HashUtil, which is given the key size in bits, and
        // only then is the hash checked.
        byte[] normalized = HashUtil.NormalizeSignature(signature, this.key.KeySize);
        return this.key.VerifyHash(hash, normalized);
    }

    public DraneZo.Security.SignatureAlgorithmType GetAlgorithm()
    {
        return DraneZo.Security.SignatureAlgorithmType.Ecdsa;
    }

    public int GetDigestLength()
    {
        return this.key.KeySize;
    }

    internal string GetCurveName()
    {
        // Passing false exports only the public parameters, so no private key is needed.
        System.Security.Cryptography.ECParameters parameters = this.key.ExportParameters(false);
        return parameters.Curve.Oid.FriendlyName;
    }

    public void Dispose()
    {
        if (this.key != null)
        {
            this.key.Dispose();
        }
    }
}
