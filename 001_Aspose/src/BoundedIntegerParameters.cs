/*
 * Holds a private scalar tied to key parameters and checks its range when constructed. Both
 * constructors pass false to the base constructor. A scalar is accepted only when its cjlm() is at
 * least 1 and it is below the prime from avxp().GetPrime().
 */
using System;

internal sealed class BoundedIntegerParameters : fcw
{
    private readonly Org.BouncyCastle.Math.BigInteger privateScalar;

    public BoundedIntegerParameters(Org.BouncyCastle.Math.BigInteger scalar,
        ResolvedKey parameters)
    : base(false, parameters)
    {

        // The check runs after the base constructor, because avxp() reads the parameters that the
        // base has just stored.
        if (scalar.cjlm() < 1 || scalar.CompareTo(this.avxp().GetPrime()) >= 0)
        {
            throw new ArgumentException(StringTable.xjd(-301850248), StringTable.xjd(-301850288));
        }
        privateScalar = scalar;
    }

    public BoundedIntegerParameters(Org.BouncyCastle.Math.BigInteger scalar,
        ObjectIdentifier parameters)
    : base(false, parameters)
    {

        if (scalar.cjlm() < 1 || scalar.CompareTo(this.avxp().GetPrime()) >= 0)
        {
            throw new ArgumentException(StringTable.xjd(-301850248), StringTable.xjd(-301850291));
        }
        privateScalar = scalar;
    }

    /// <summary>
    /// Returns the stored scalar object without copying it.
    /// </summary>
    public Org.BouncyCastle.Math.BigInteger GetPrivateScalar()
    {
        return privateScalar;
    }
}
