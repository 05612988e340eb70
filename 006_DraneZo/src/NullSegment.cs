/// <summary>
/// Single shared ParseResult that reports no content, a false empty flag and a zero value, and
/// ignores any Context4 that visits it.
/// </summary>
internal sealed class NullSegment : ParseResult, ElementInfo2
{
    private static readonly NullSegment instance = new NullSegment();

    public static NullSegment GetInstance()
    {
        return instance;
    }

    public bool IsEmptyFlag()
    {
        return false;
    }

    public bool HasContent()
    {
        return false;
    }

    public float GetZeroValue()
    {
        return 0f;
    }

    public override void Accept(Context4 a)
    {
    }
}
