internal sealed partial class HmacContext
{
    private readonly HashAlgorithmState hash = new HashAlgorithmState();

    private readonly int hashSize;

    private readonly int blockSize;

    private HashAlgorithmState inner;

    private HashAlgorithmState outer;

    private readonly byte[] keyBlock;

    private readonly byte[] outerBuffer;

    /// <summary>
    /// Both sizes come from the hash state. The key block holds one block, and the outer buffer has
    /// room for one block followed by one digest.
    /// </summary>
    public HmacContext()
    {
        hashSize = hash.GetHashSize();
        blockSize = hash.GetBlockSize();
        keyBlock = new byte[blockSize];
        outerBuffer = new byte[blockSize + hashSize];
    }
}
