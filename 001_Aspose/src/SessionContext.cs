internal sealed partial class SessionContext : IBinaryChannel
{
    private readonly IByteStream random;
    private readonly IShareScheme scheme;
    /// <summary>
    /// Each instance creates its own RandomScalarGenerator.
    /// </summary>
    private readonly IPrimeGenerator scalarGenerator = new RandomScalarGenerator();

    /// <summary>
    /// state, domain, peerPoint, privateKey and data are left at their defaults by every
    /// constructor.
    /// </summary>
    private SessionContext.SessionState state;

    private EcDomain2 domain;

    private IPoint peerPoint;

    private NamedItemBase privateKey;

    private byte[] data;

    /// <summary>
    /// Every other constructor forwards here, supplying SignatureCodec.DefaultScheme and a new
    /// SecureRandom for whichever argument is not given.
    /// </summary>
    public SessionContext(IShareScheme scheme, IByteStream random)
    {
        this.scheme = scheme;
        this.random = random;
    }

    public SessionContext()
        : this(SignatureCodec.DefaultScheme, new SecureRandom())
    {
    }

    public SessionContext(IByteStream random)
        : this(SignatureCodec.DefaultScheme, random)
    {
    }

    public SessionContext(IShareScheme scheme)
        : this(scheme, new SecureRandom())
    {
    }
}
