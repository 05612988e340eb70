// ReSharper disable once CheckNamespace
internal abstract class ReactionHandler
{
    private bool flag;

    private readonly ReactionMode mode;

    protected bool started;

    public ReactionHandler(ReactionMode mode)
    {
        ValidationHelpers.ThrowIfNull(mode, StringDecoder2.GetString(1580698809));
        this.mode = mode;
    }

    public void SetFlag(bool value)
    {
        flag = value;
    }

    public bool IsFlagSet()
    {
        return flag;
    }

    public ReactionMode GetMode()
    {
        return mode;
    }

    /// <summary>
    /// Subclasses that do not override this report -1.
    /// </summary>
    public virtual int GetPriority()
    {
        return -1;
    }

    /// <summary>
    /// started is set before the one-argument Transform is called with null, so a subclass already
    /// sees started as true during that first call and must accept a null argument.
    /// </summary>
    public void Start()
    {
        started = true;
        Transform(null);
    }

    public abstract ParseResult Transform(ParseResult p0);

    public abstract ParseResult Transform(ParseResult p0, int p1);

    public enum ReactionMode
    {
        ReactOnNodeAdding,
        ReactOnContextSwitchingFinish,
        ReactOnContextSwitchingStart
    }
}
