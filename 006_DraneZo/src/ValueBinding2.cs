/// <summary>
/// Immutable binding of cell flags, a value kind and an optional handler source, with a shared
/// empty instance built over an empty expression.
/// </summary>
internal sealed class ValueBinding2
{
    internal readonly Handler2 Source;
    internal readonly CallSite Fallback;
    public readonly CellFlags Flags;
    public readonly Value2 Kind;

    public ValueBinding2(CellFlags flags, Value2 kind, Handler2 source)
    {
        Flags = flags;
        Kind = kind;
        Source = source;
        // With no source, Fallback is CallSite.bpag; ResolveFallback re-reads Source.bwfl on each
        // call rather than the stored value.
        Fallback = Source != null ? source.bwfl : CallSite.bpag;
    }

    private static readonly Expression4 EmptyExpression = new ExpressionSource(string.Empty);
    private static ValueBinding2 Empty = new ValueBinding2(default(CellFlags), DefaultKinds.ckuz, (Handler2)EmptyExpression);

    internal CallSite ResolveFallback()
    {
        if (Source == null)
        {
            return Fallback;
        }
        return Source.bwfl;
    }

    public static ValueBinding2 GetEmpty()
    {
        return Empty;
    }

    public Value2 GetKind()
    {
        if (Kind.dhca())
        {
            return Value2.dhbw;
        }
        return Kind;
    }

    public bool HasFlags()
    {
        return Flags != 0;
    }

    internal ValueBinding2 WithKind(Value2 kind)
    {
        if (Kind == null)
        {
            return this;
        }
        // A new binding is made only when the current Kind has dhby 0; otherwise, and for a null
        // Kind, this same instance is returned.
        if (Kind.dhby == 0)
        {
            return new ValueBinding2(Flags, kind, Source);
        }
        return this;
    }
}
