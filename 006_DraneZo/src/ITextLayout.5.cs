/// <summary>
/// Counter that gives start and end ranges by index, the lines, and text by index pair or range
/// pair.
/// </summary>
internal interface ITextLayout : ICounter
{
    IOffsetRange GetStart(int p0);

    IOffsetRange GetEnd(int p0);

    INamedValue2 GetLines();

    string GetText(int p0, int p1);

    string GetText(IOffsetRange p0, IOffsetRange p1);
}
