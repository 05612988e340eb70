/// <summary>
/// Wraps an AlgorithmIdentifier2 in a value type. Each accessor calls GetAlgorithm() on it anew and
/// returns a part of that result, with GetOrder converting to a BouncyCastle BigInteger.
/// </summary>
internal struct PublicKeyWrapper
{
    public PublicKeyWrapper(AlgorithmIdentifier2 inner) {
        this.inner = inner;
    }

    public ConfigDefaults GetPublicPoint() {
        return inner.GetAlgorithm().tus();
    }

    public ConfigDefaults GetBasePoint() {
        return inner.GetAlgorithm().tuq();
    }

    public Org.BouncyCastle.Math.BigInteger GetOrder() {
        return inner.GetAlgorithm().tuo().axfv();
    }

    public AlgorithmIdentifier2 GetInner() {
        return inner;
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly AlgorithmIdentifier2 inner;
}
