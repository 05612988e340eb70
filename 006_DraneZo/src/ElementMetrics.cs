/// <summary>
/// Mutable holder of seven integer measurements: width, height, left, top, right, bottom and depth.
/// The constructor zeroes all seven. Each setter stores its value unchecked, so negative or
/// inconsistent values (for example right smaller than left) are kept as given.
/// </summary>
internal sealed class ElementMetrics
{
    private int width;

    private int height;

    private int left;

    private int top;

    private int right;

    private int bottom;

    private int depth;

    internal ElementMetrics() : base()
    {
        SetWidth(0);
        SetHeight(0);
        SetLeft(0);
        SetTop(0);
        SetRight(0);
        SetBottom(0);
        SetDepth(0);
    }

    internal int GetWidth() => width;

    internal void SetWidth(int a) => width = a;

    internal int GetHeight() => height;

    internal void SetHeight(int a) => height = a;

    internal int GetLeft() => left;

    internal void SetLeft(int a) => left = a;

    internal int GetTop() => top;

    internal void SetTop(int a) => top = a;

    internal int GetRight() => right;

    internal void SetRight(int a) => right = a;

    internal int GetBottom() => bottom;

    internal void SetBottom(int a) => bottom = a;

    internal int GetDepth() => depth;

    internal void SetDepth(int a) => depth = a;
}
