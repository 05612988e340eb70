/*
 * Wraps a SecretBoxCipher as a block transformer. Configure extracts a random source from the
 * parameters, requires an EncryptionKeyHolder, and builds the cipher from its key after checking
 * that the key shares baseKey's owner. Process must follow Configure; each call checks the buffer
 * lengths and opens one block with the holder's key and a fresh random nonce.
 */
using System;

internal sealed class RandomKeyTransform : IBlockTransformer
{
    public RandomKeyTransform(LookupKey baseKey)
    {
        this.baseKey = baseKey;
    }

    public void Configure(CipherParameters parameters)
    {
        RandomSource3 source;
        parameters = KeyConverter2.akhe(parameters, out source);
        EncryptionKeyHolder holder = parameters as EncryptionKeyHolder;
        if (holder == null)
        {
            throw new ArgumentException("KeyParameter key for a block cipher required.");
        }
        this.keyHolder = holder;
        this.random = QueryFactory.Create(source);
        this.cipher = this.CreateCipher(this.keyHolder.aqvz());
    }

    public int Mode()
    {
        return this.cipher.GetPayloadSize();
    }

    public int Rounds()
    {
        return 32;
    }

    public void Process(byte[] input, int inOff, int inLen, byte[] output, int outOff, int outLen)
    {
        // Both ranges are passed to acsd first. inLen must then equal the cipher's payload size
        // from Mode(), and outLen must be exactly 32, the fixed Rounds() value.
        ArrayCopier.acsd<byte>(input, inOff, inLen);
        ArrayCopier.acsd<byte>(output, outOff, outLen);
        if (this.Mode() != inLen)
        {
            throw new ArgumentException("input buffer too short");
        }
        if (this.Rounds() != outLen)
        {
            throw new ArgumentException("output buffer too short");
        }
        // A new 32-byte nonce is drawn on every call.
        byte[] nonce = new byte[32];
        this.random.NextBytes(nonce);
        this.cipher.OpenBlock(this.keyHolder.GetKey(), nonce, input, inOff, output, outOff);
    }

    private SecretBoxCipher CreateCipher(LookupKey key)
    {
        // Throws when the key's owner differs from baseKey's owner; otherwise the cipher comes
        // from that owner's GetMetricState().
        DetailLevel level = key.Owner();
        if (level != this.baseKey.Owner())
        {
            throw new ArgumentException("Can't reset a cipher that doesn't belong to this decryptor", "cipher");
        }
        return level.GetMetricState();
    }

    private readonly LookupKey baseKey;

    private EncryptionKeyHolder keyHolder;

    private RandomSource3 random;

    private SecretBoxCipher cipher;
}
