/// <summary>
/// Built from one AlgorithmInfo, it keeps three views of info.myb(): that value cast to
/// Asn1Integer, a FunctionWrapper around the result of its Open(), and an OidParameterHolder over
/// it cast to AlgorithmInfo.
/// </summary>
internal sealed class CryptoContext
{
    private Asn1Integer publicKey;
    private FunctionWrapper algorithm;
    private OidParameterHolder context;

    public CryptoContext(AlgorithmInfo info)
    {
        this.publicKey = (Asn1Integer)info.myb();
        this.algorithm = FunctionWrapper.Wrap((object)info.myb().Open());
        this.context = new OidParameterHolder((AlgorithmInfo)info.myb());
    }

    public Asn1Integer GetPublicKey()
    {
        return this.publicKey;
    }

    public FunctionWrapper GetAlgorithm()
    {
        return this.algorithm;
    }

    public OidParameterHolder GetContext()
    {
        return this.context;
    }
}
