/// <summary>
/// Produces a key pair, and SetScope must run first to supply the DomainParameters3. Scope computes
/// a private value from the parameters and their random source, then derives the public value from
/// it, and returns both together.
/// </summary>
internal sealed class EcKeyPairGenerator : IScopeHolder
{
    private DomainParameters3 parameters;

    public void SetScope(RecordBase3 value)
    {
        parameters = (DomainParameters3)(object)value;
    }

    public OperandPair Scope()
    {
        DsaParameters dsaParameters = parameters.GetParameters();
        Org.BouncyCastle.Math.BigInteger privateValue = BigIntegerHelper.Calculate(dsaParameters, parameters.GetRandom());
        return new OperandPair(new DhPublicKey2(BigIntegerHelper.Calculate(dsaParameters, privateValue), dsaParameters), new BigIntKeyParameters(privateValue, dsaParameters));
    }
}
