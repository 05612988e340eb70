/// <summary>
/// Abstract parser base that exposes its input text source, the current position and the total
/// size.
/// </summary>
internal abstract class ParserInput : ParserBase
{
    public abstract ITextSource3 Input { get; }

    public abstract int Position { get; }

    public abstract int TotalSize { get; }
}
