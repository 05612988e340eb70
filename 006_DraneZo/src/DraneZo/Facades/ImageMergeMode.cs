/*
 * Lists three image merge directions, numbered 1 to 3: vertical, horizontal and center.
 */
namespace DraneZo.Facades
{
    public enum ImageMergeMode
    {
        Vertical = 1,
        Horizontal = 2,
        Center = 3
    }
}
