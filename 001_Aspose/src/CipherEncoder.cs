/// <summary>
/// Wraps a random source and, for each operand, casts it to EncodedBlob (a cast that throws for any
/// other type), creates the key's cipher, lets EncryptBlock fill buffers sized by GetChunkLength
/// and GetKeyBytes, and returns both as a SecretKeyPair.
/// </summary>
internal sealed class CipherEncoder : IBufferOpener
{
    private RandomSource3 random;

    public CipherEncoder(RandomSource3 source)
    {
        random = QueryFactory.Create(source);
    }

    public IDisposableBuffer Open(FlagOperand operand)
    {
        EncodedBlob blob = (EncodedBlob)(object)operand;
        KeyedCipher cipher = blob.GetKey().CreateCipher();
        byte[] encrypted = new byte[cipher.GetChunkLength()];
        byte[] secret = new byte[cipher.GetKeyBytes()];
        cipher.EncryptBlock(encrypted, secret, blob.GetRawData(), random);
        return new SecretKeyPair(secret, encrypted);
    }
}
