/*
 * Lists tab alignments, numbered 0 to 2: left, center and right.
 */
namespace DraneZo.Text
{
    public enum TabAlignmentType
    {
        Left,
        Center,
        Right
    }
}
