/// <summary>
/// Immutable record of a source token and three flags. WithSource returns a copy with a new token
/// and the same flags, and HasSource checks the token for null.
/// </summary>
internal struct FrameState
{
    public readonly Token Source;

    public readonly bool IsSealed;

    public readonly bool IsPending;

    public readonly bool IsDeferred;

    public FrameState(Token source, bool isSealed, bool isPending, bool isDeferred)
    {
        Source = source;
        IsSealed = isSealed;
        IsPending = isPending;
        IsDeferred = isDeferred;
    }

    public FrameState WithSource(Token source)
    {
        Token text = source;
        return new FrameState(text, IsSealed, IsPending, IsDeferred);
    }

    public bool HasSource()
    {
        return Source != null;
    }
}
