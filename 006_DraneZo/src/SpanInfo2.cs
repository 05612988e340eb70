/// <summary>
/// Mutable record of unsigned start, end and length, a link kind, and an index defaulting to -1.
/// </summary>
internal sealed class SpanInfo2
{
	public uint Start;

	public uint End;

	public uint Length;

	public LinkKind Kind;

	public int Index = -1;
}
