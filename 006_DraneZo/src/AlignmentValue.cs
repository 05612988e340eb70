/// <summary>
/// Holds a horizontal alignment as a value reference, with == and != comparing the stored alignment
/// rather than object identity.
/// </summary>
internal sealed class AlignmentValue : IValueRef
{
    public DraneZo.HorizontalAlignment Alignment;

    public AlignmentValue(DraneZo.HorizontalAlignment alignment)
    {
        Alignment = alignment;
    }

    public static bool operator ==(AlignmentValue left, AlignmentValue right)
    {
        return left.Alignment == right.Alignment;
    }

    public static bool operator !=(AlignmentValue left, AlignmentValue right)
    {
        // Negating == keeps both operators consistent.
        return !(left == right);
    }
}
