/// <summary>
/// A span of Length items starting at Start, tagged with a byte Kind.
/// </summary>
internal struct Span
{
    public int Start;

    public int Length;

    public byte Kind;
}
