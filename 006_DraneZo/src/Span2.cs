/// <summary>
/// Records a start and an end position together with a row counter given to the base class. Its
/// text form combines the resolved line number with the start and end values.
/// </summary>
internal sealed class Span2 : ScriptException2
{
    private int start;

    private int end;

    public Span2(int start, int end, IRowCounter counter) : base(counter)
    {
        this.start = start;
        this.end = end;
    }

    internal int GetStart()
    {
        return this.start;
    }

    internal void SetStart(int value)
    {
        this.start = value;
    }

    internal int GetEnd()
    {
        return this.end;
    }

    internal void SetEnd(int value)
    {
        this.end = value;
    }

    /// <inheritdoc />
    public override string ToString()
    {
        // The parts are joined in order: line number, then start, then end, each after its own
        // fixed text.
        return string.Concat(
            StringDecoder2.GetString(1580708178),
            this.ResolveLineNumber().ToString(),
            StringDecoder2.GetString(1580708100),
            this.start.ToString(),
            StringDecoder2.GetString(1580709144),
            this.end.ToString(),
            StringDecoder2.GetString(1580708116));
    }
}
