/*
 * Holds an immutable pair of BouncyCastle BigInteger values, a prime and a generator, set once in
 * the constructor and returned by plain getters.
 */
using Org.BouncyCastle.Math;

internal sealed class BigIntPair
{
    private readonly BigInteger prime;
    private readonly BigInteger generator;

    public BigIntPair(BigInteger prime, BigInteger generator)
    {
        this.prime = prime;
        this.generator = generator;
    }

    public BigInteger GetGenerator()
    {
        return this.generator;
    }

    public BigInteger GetPrime()
    {
        return this.prime;
    }
}
