/// <summary>
/// Streams hashed bytes into a sponge sized from the hash size, absorbs two final bits when
/// finishing and returns the sponge's output; Initialize builds a new sponge so the object can be
/// reused.
/// </summary>
internal abstract class BlockHashAlgorithm : System.Security.Cryptography.HashAlgorithm
{
    private SpongeHasher sponge;
    protected BlockHashAlgorithm(int hashSize)
    {
        HashSizeValue = hashSize;
        sponge = new SpongeHasher(hashSize, hashSize * 2, 24);
    }
    protected override void HashCore(byte[] array, int ibStart, int cbSize)
    {
        sponge.Absorb(array, ibStart, cbSize);
    }
    protected override byte[] HashFinal()
    {
        sponge.AbsorbBits(2, 2);
        return sponge.Finish();
    }
    public override void Initialize()
    {
        sponge = new SpongeHasher(HashSizeValue, HashSizeValue * 2, 24);
    }
}
