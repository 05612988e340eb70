/*
 * Runs one key agreement over 56-byte blocks. GetBlob generates a private key into InputBlock and
 * returns its public value. SetBlob stores the peer's 56-byte value. Encoder derives the shared
 * secret and passes it to Engine.CreateKeyMaterial. The calls must come in that order, and Encoder
 * zeroes both blocks afterwards, so each holder serves a single exchange.
 */
using System;

internal sealed class KeyBlockHolder : Content
{
    protected readonly CryptoFactory2 Engine;
    protected readonly byte[] InputBlock = new byte[56];
    protected readonly byte[] OutputBlock = new byte[56];

    public KeyBlockHolder(CryptoFactory2 engine)
    {
        this.Engine = engine;
    }

    public byte[] GetBlob()
    {
        Ed448Arithmetic.GenerateKey(this.Engine.RandomSource(), this.InputBlock);
        byte[] result = new byte[56];
        Ed448Arithmetic.ScalarMultiplyBase(this.InputBlock, 0, result, 0);
        return result;
    }

    public void SetBlob(byte[] keyData)
    {
        // Any value that is not exactly 56 bytes is refused with code 47 before anything is
        // stored.
        if (keyData == null || keyData.Length != 56)
            throw new ShortCodeException((short)47);

        Array.Copy(keyData, 0, this.OutputBlock, 0, 56);
    }

    public Decoder Encoder()
    {
        try
        {
            byte[] secret = new byte[56];
            // A false result from Verify aborts with code 40, and no key material is produced.
            if (!Ed448Arithmetic.Verify(this.InputBlock, 0, this.OutputBlock, 0, secret, 0))
                throw new ShortCodeException((short)40);

            return this.Engine.CreateKeyMaterial(secret);
        }
        finally
        {
            // Runs on success and on failure alike, so no private or peer bytes remain after the
            // call.
            Array.Clear(this.InputBlock, 0, this.InputBlock.Length);
            Array.Clear(this.OutputBlock, 0, this.OutputBlock.Length);
        }
    }
}
