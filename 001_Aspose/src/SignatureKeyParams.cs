/*
 * Key parameters passed to DhKeyParameters with true, plus a second modulus and a list of
 * exponents kept alongside. The list reference is stored as given, so later changes to that list
 * show here.
 */
using System.Collections.Generic;
using Org.BouncyCastle.Math;

internal sealed class SignatureKeyParams : DhKeyParameters
{
    private readonly BigInteger modulus2;

    private readonly IList<BigInteger> exponents;

    public SignatureKeyParams(BigInteger modulus, BigInteger generator, int length, IList<BigInteger> exponents, BigInteger modulus2)
        : base(true, modulus, generator, length)
    {
        this.exponents = exponents;
        this.modulus2 = modulus2;
    }

    public BigInteger GetModulus2()
    {
        return this.modulus2;
    }

    public IList<BigInteger> GetExponents()
    {
        return this.exponents;
    }
}
