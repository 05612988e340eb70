/// <summary>
/// Pairs a TextRun with integer start and length fields.
/// </summary>
internal sealed class SpanInfo
{
public TextRun Run;
public int Start;
public int Length;
}
