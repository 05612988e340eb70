/*
 * Wraps a HorizontalAlignment so two wrappers compare equal by the stored value rather than by
 * reference.
 */
using DraneZo;

sealed class AlignmentWrapper : AlignmentBase
{
    public HorizontalAlignment Alignment;

    public AlignmentWrapper(HorizontalAlignment alignment)
    {
        Alignment = alignment;
    }

    public static bool operator ==(AlignmentWrapper left, AlignmentWrapper right)
    {
        return left.Alignment == right.Alignment;
    }
    /// <summary>
    /// Defined as the negation of ==, so the two operators always agree.
    /// </summary>
    public static bool operator !=(AlignmentWrapper left, AlignmentWrapper right)
    {
        return !(left == right);
    }
}
