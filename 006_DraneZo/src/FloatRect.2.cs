/// <summary>
/// A rectangle given by four float edges. Its == operator compares each edge through
/// PdfUtilities.AreDoublesEqual instead of exact equality, and != is its negation.
/// </summary>
internal sealed class FloatRect : FloatBoxBase
{
    public float Left;

    public float Top;

    public float Right;

    public float Bottom;

    public FloatRect(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }

    public static bool operator ==(FloatRect first, FloatRect second) { return PdfUtilities.AreDoublesEqual(first.Left, second.Left) && PdfUtilities.AreDoublesEqual(first.Top, second.Top) && PdfUtilities.AreDoublesEqual(first.Right, second.Right) && PdfUtilities.AreDoublesEqual(first.Bottom, second.Bottom); }

    public static bool operator !=(FloatRect first, FloatRect second) { return !(first == second); }
}
