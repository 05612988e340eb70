/*
 * Holds a prime, a generator, a seed and an order as one parameter set, and moves that set to and
 * from a stream. WriteTo and ReadFrom use the same field order: prime, generator, seed, then
 * order. A stream written by one can therefore be read back by the other, and reordering either
 * method breaks that round trip.
 */
namespace Aspose.Cells;

using System.IO;
using Org.BouncyCastle.Math;

internal sealed class DomainParameters
{
    private BigInteger prime;
    private BigInteger generator;
    private BigInteger order;
    private byte[] seed;

    public DomainParameters(BigInteger prime, BigInteger generator, byte[] seed, BigInteger order)
    {
        this.prime = prime;
        this.generator = generator;
        // The seed is stored as whatever ArrayCopier.acrp returns, and GetSeed hands back that
        // stored array itself.
        this.seed = ArrayCopier.acrp(seed);
        this.order = order;
    }

    public BigInteger GetOrder()
    {
        return order;
    }

    public BigInteger GetGenerator()
    {
        return generator;
    }

    public BigInteger GetPrime()
    {
        return prime;
    }

    public byte[] GetSeed()
    {
        return seed;
    }

    public void WriteTo(Stream output)
    {
        KeyConverter.WriteBigInteger(prime, output);
        KeyConverter.WriteBigInteger(generator, output);
        BinaryHelper3.bhlu(seed, output);
        KeyConverter.WriteBigInteger(order, output);
    }

    public static DomainParameters ReadFrom(Stream input)
    {
        var prime = KeyConverter.ReadBigInteger(input);
        var generator = KeyConverter.ReadBigInteger(input);
        var seed = BinaryHelper3.bhlu(input, 1);
        var order = KeyConverter.ReadBigInteger(input);
        return new DomainParameters(prime, generator, seed, order);
    }
}
