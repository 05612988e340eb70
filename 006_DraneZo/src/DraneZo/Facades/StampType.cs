/*
 * Distinguishes two kinds of stamp, form or image, numbered 0 and 1.
 */
namespace DraneZo.Facades
{
    public enum StampType
    {
        Form,
        Image
    }
}
