internal sealed partial class LoadOptions2
{
    private readonly IByteStream random;

    private readonly LoadOptions2.LoadMode mode;

    /// <summary>
    /// These fields start as false, null or zero, and no constructor assigns them.
    /// </summary>
    private bool initialized;

    private NamedItemBase key;

    private EcDomain2 domain;

    private int strength;

    private RandomSource3 randomSource;

    /// <summary>
    /// Constructors without a random source create a new SecureRandom, and those without a mode use
    /// the default enum value.
    /// </summary>
    public LoadOptions2()
        : this(new SecureRandom())
    {
    }

    public LoadOptions2(LoadOptions2.LoadMode mode)
        : this(new SecureRandom(), mode)
    {
    }

    public LoadOptions2(IByteStream random)
        : this(random, default(LoadOptions2.LoadMode))
    {
    }

    public LoadOptions2(IByteStream random, LoadOptions2.LoadMode mode)
    {
        this.random = random;
        this.mode = mode;
    }
}
