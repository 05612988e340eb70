/*
 * Stores a BouncyCastle BigInteger modulus and generator plus an int length, passing the
 * private-key flag to the FlagOperand base.
 */
using Org.BouncyCastle.Math;

internal class DhKeyParameters : FlagOperand
{
    public DhKeyParameters(bool privateKey, BigInteger modulus, BigInteger generator, int l)
        : base(privateKey)
    {
        this.modulus = modulus;
        this.generator = generator;
        // All three fields are readonly, so they are set once here.
        this.bitLength = l;
    }

    public BigInteger GetModulus()
    {
        return modulus;
    }

    public int GetBitLength()
    {
        return this.bitLength;
    }

    public BigInteger GetGenerator()
    {
        return generator;
    }

    readonly BigInteger modulus;
    readonly BigInteger generator;
    readonly int bitLength;

}
