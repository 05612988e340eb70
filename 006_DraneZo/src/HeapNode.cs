/// <summary>
/// Stores an index pair into points together with two doubles computed once from semiPerimeter. The
/// setters let callers overwrite any of these later.
/// </summary>
internal sealed class HeapNode
{
    private int first;

    private int last;

    private double lowValue;

    private double highValue;

    public HeapNode(CodeLengthTable[] points, int start, int end, CodeLengthTable semiPerimeter)
    {
        // The swap keeps first at or below last, so (7, 3) is stored as 3 and 7. aumc receives the
        // endpoints in that order.
        if (start > end)
        {
            int num = end;
            end = start;
            start = num;
        }

        SetFirst(start);
        SetLast(end);
        SetLowValue(semiPerimeter.aumc(points[start], points[end], 0.0));
        SetHighValue(semiPerimeter.aulg());
    }

    internal int GetFirst()
    {
        return first;
    }

    internal void SetFirst(int index)
    {
        first = index;
    }

    internal int GetLast()
    {
        return last;
    }

    internal void SetLast(int index)
    {
        last = index;
    }

    internal double GetLowValue()
    {
        return lowValue;
    }

    internal void SetLowValue(double length)
    {
        lowValue = length;
    }

    internal double GetHighValue()
    {
        return highValue;
    }

    internal void SetHighValue(double angle)
    {
        highValue = angle;
    }
}
