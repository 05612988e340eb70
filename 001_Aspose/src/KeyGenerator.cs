/*
 * Builds a key pair for a payload operand. The operand's block parameters give the block size and,
 * in bits, the key size, and Generate fills both new buffers using the payload and the shared
 * random source.
 */
#pragma warning disable 1591

internal sealed class KeyGenerator : IBufferOpener
{
    private readonly RandomSource3 random;

    public KeyGenerator(RandomSource3 random) => this.random = random;

    /// <summary>
    /// The operand must be a BinaryPayload2, or the cast throws.
    /// </summary>
    public IDisposableBuffer Open(FlagOperand operand)
    {
        BlockParams parameters = ((BinaryPayload2) operand).GetSettings().GetParameters();
        return this.CreateKey(operand, parameters.GetKeySize());
    }

    private IDisposableBuffer CreateKey(FlagOperand operand, int keySize)
    {
        BinaryPayload2 payload = (BinaryPayload2) operand;
        BlockParams nkey = payload.GetSettings().GetParameters();
        byte[] numArray = new byte[nkey.GetBlockSize()];
        // The key size is in bits, so 256 gives a 32-byte buffer.
        byte[] binaryData = new byte[keySize / 8];
        nkey.Generate(numArray, binaryData, payload.Payload, this.random);
        return (IDisposableBuffer) new SecretKeyPair(binaryData, numArray);
    }
}
