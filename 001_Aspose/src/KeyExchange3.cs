/*
 * Runs one key agreement with 32-byte keys: GetBlob makes a fresh local private key and returns
 * its public key, SetBlob stores the peer's public key, and Encoder derives the shared secret and
 * turns it into key material through the factory.
 */
using System;

/// <summary>
/// Implements a key agreement scheme using 32-byte private and public keys.
/// </summary>
sealed class KeyExchange3
    : Content
{
    protected readonly CryptoFactory2 Context;
    protected readonly byte[] LocalKey = new byte[32];
    protected readonly byte[] RemoteKey = new byte[32];

    public KeyExchange3(CryptoFactory2 curve)
    {
        this.Context = curve;
    }

    public byte[] GetBlob()
    {
        KeyAgreementMath.GenerateRandomScalar(Context.RandomSource(), LocalKey);
        byte[] result = new byte[32];
        KeyAgreementMath.ComputePublicKey(LocalKey, 0, result, 0);
        return result;
    }

    public void SetBlob(byte[] publicKey)
    {
        if (publicKey == null || publicKey.Length != 32)
            throw new ShortCodeException(47);

        Array.Copy(publicKey, 0, RemoteKey, 0, 32);
    }

    public Decoder Encoder()
    {
        try
        {
            byte[] result = new byte[32];
            if (!KeyAgreementMath.TryComputeSharedSecret(LocalKey, 0, RemoteKey, 0, result, 0))
                throw new ShortCodeException(40);

            return Context.CreateKeyMaterial(result);
        }
        finally
        {
            // Both keys are wiped whether or not the agreement succeeds, so a new GetBlob and
            // SetBlob pair is needed before another call.
            Array.Clear(LocalKey, 0, LocalKey.Length);
            Array.Clear(RemoteKey, 0, RemoteKey.Length);
        }
    }
}
