/*
 * Holds the mutable settings of a run as pairs of same-named getter and setter methods over
 * private fields. Options, Provider and Log are created on first read when unset, Depth is kept at
 * 1 or more, and buffer and mode start with set values; the other getters return whatever was last
 * assigned, or the field's default.
 */
using System;

internal sealed class RunContext
{
    private TabLeaderKind formatter;
    private bool isEnabled;
    private bool isReady;
    private TransformBase2 provider;
    /// <summary>
    /// Starts at 1, the same floor the Depth setter enforces, so Depth never reports less than 1.
    /// </summary>
    private int depth = 1;
    private OnOffState policy;
    private ValueBox sink;
    private bool isClosed;
    private bool isLocked;
    private PageMargins4 log;
    private bool isVerbose;
    private ContextHolder11 options;
    /// <summary>
    /// Created up front, unlike the lazy fields; Buffer(null) is still accepted, and later reads
    /// then return null.
    /// </summary>
    private Angle2 buffer = new Angle2();
    private DataStore store;
    private ChannelInfo channel;
    private int retries;
    private StyleKind queue;
    private UnderlineKind resolver;
    private VerticalAlignKind mapper;
    private BoolFlag mode = BoolFlag.True;
    private bool isPaused;

    public ValueBox Sink()
    {
        return sink;
    }

    public void Sink(ValueBox value)
    {
        sink = value;
    }

    public ContextHolder11 Options()
    {
        // The first read creates and caches a ContextHolder11; after Options(null), the next read
        // creates a fresh one instead of returning null.
        if (options == null)
        {
            options = new ContextHolder11();
        }

        return options;
    }

    public void Options(ContextHolder11 value)
    {
        options = value;
    }

    public TransformBase2 Provider()
    {
        if (provider == null)
        {
            // Falls back to a DefaultTransform when no provider was set or null was assigned.
            provider = new DefaultTransform();
        }

        return provider;
    }

    public void Provider(TransformBase2 value)
    {
        provider = value;
    }

    public DataStore Store()
    {
        // Store and Channel have no fallback: they return null until a value is set.
        return store;
    }

    public void Store(DataStore value)
    {
        store = value;
    }

    public ChannelInfo Channel()
    {
        return channel;
    }

    public void Channel(ChannelInfo value)
    {
        channel = value;
    }

    public TabLeaderKind Formatter()
    {
        return formatter;
    }

    public void Formatter(TabLeaderKind value)
    {
        formatter = value;
    }

    public bool IsEnabled()
    {
        return isEnabled;
    }

    public void IsEnabled(bool value)
    {
        isEnabled = value;
    }

    public PageMargins4 Log()
    {
        if (log == null)
        {
            // Same lazy pattern as Options: a null log is replaced on the next read.
            log = new PageMargins4();
        }

        return log;
    }

    public void Log(PageMargins4 value)
    {
        log = value;
    }

    public bool IsPaused()
    {
        return isPaused;
    }

    public void IsPaused(bool value)
    {
        isPaused = value;
    }

    public bool IsClosed()
    {
        return isClosed;
    }

    public void IsClosed(bool value)
    {
        isClosed = value;
    }

    public bool IsLocked()
    {
        return isLocked;
    }

    public void IsLocked(bool value)
    {
        isLocked = value;
    }

    public StyleKind Queue()
    {
        return queue;
    }

    public void Queue(StyleKind value)
    {
        queue = value;
    }

    public int Depth()
    {
        return depth;
    }

    public void Depth(int value)
    {
        // Values below 1 are raised to 1: Depth(0) and Depth(-4) both store 1, while Depth(3)
        // stores 3.
        if (value < 1)
        {
            this.depth = 1;
            return;
        }

        depth = value;
    }

    public Angle2 Buffer()
    {
        return buffer;
    }

    public void Buffer(Angle2 value)
    {
        buffer = value;
    }

    public OnOffState Policy()
    {
        return policy;
    }

    public void Policy(OnOffState value)
    {
        policy = value;
    }

    public int Retries()
    {
        return retries;
    }

    public void Retries(int value)
    {
        // Unlike Depth, no range is enforced, so a negative count is stored as given.
        retries = value;
    }

    public bool IsReady()
    {
        return isReady;
    }

    public void IsReady(bool value)
    {
        isReady = value;
    }

    public bool IsVerbose()
    {
        return isVerbose;
    }

    public void IsVerbose(bool value)
    {
        isVerbose = value;
    }

    public VerticalAlignKind Mapper()
    {
        return mapper;
    }

    public void Mapper(VerticalAlignKind value)
    {
        mapper = value;
    }

    public UnderlineKind Resolver()
    {
        return resolver;
    }

    public void Resolver(UnderlineKind value)
    {
        resolver = value;
    }

    public BoolFlag Mode()
    {
        return mode;
    }

    public void Mode(BoolFlag value)
    {
        mode = value;
    }
}
