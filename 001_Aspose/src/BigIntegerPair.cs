/*
 * Holds two BouncyCastle BigInteger values together with an ilr object, all fixed at construction
 * and exposed through getters. Because the fields are readonly, a pair never changes after it is
 * built.
 */
using Org.BouncyCastle.Math;

internal sealed class BigIntegerPair
{
    protected readonly BigInteger primaryValue;

    protected readonly BigInteger secondaryValue;

    protected readonly ilr context;

    public BigIntegerPair(BigInteger primary, BigInteger secondary, ilr pairContext)
    {
        primaryValue = primary;
        secondaryValue = secondary;
        context = pairContext;
    }

    public BigInteger GetPrimaryValue()
    {
        return primaryValue;
    }

    public BigInteger GetSecondaryValue()
    {
        return secondaryValue;
    }

    public ilr GetContext()
    {
        return context;
    }
}
