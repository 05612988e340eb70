/*
 * Produces an iht from the first value of a generated safe prime pair together with the constant
 * BigInteger.cjkd.
 */
using Org.BouncyCastle.Math;

internal sealed class PrimePairGenerator
{
    private int bitLength;

    private int certainty;

    private RandomSource3 random;

    public PrimePairGenerator()
    {
    }

    /// <summary>
    /// Must run before Generate, which reads these three fields.
    /// </summary>
    public void Configure(int bitLength, int certainty, RandomSource3 random)
    {
        this.bitLength = bitLength;
        this.certainty = certainty;
        this.random = random;
    }

    public iht Generate()
    {
        BigInteger prime = SafePrimeGenerator.GenerateSafePrimePair(bitLength, certainty, random, true)[0];
        BigInteger generator = BigInteger.cjkd;
        return new iht(prime, generator);
    }
}
