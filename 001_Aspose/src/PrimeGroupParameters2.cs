/*
 * Stores three BigInteger values and an integer strength passed to the constructor in readonly
 * fields and hands them back through four getters, so an instance never changes after
 * construction.
 */
using Org.BouncyCastle.Math;

internal sealed class PrimeGroupParameters2
{
    private readonly BigInteger generator, modulus, order;
    private readonly int strength;

    public PrimeGroupParameters2(BigInteger P, BigInteger Q, BigInteger G, int minimumPrimeModulusBits)
    {
        modulus = P;
        generator = G;
        order = Q;
        strength = minimumPrimeModulusBits;
    }
    public BigInteger GetPrime()
    {
        return generator;
    }
    public int GetStrength()
    {
        return strength;
    }
    public BigInteger GetModulus()
    {
        return modulus;
    }
    public BigInteger GetExponent()
    {
        return order;
    }
}
