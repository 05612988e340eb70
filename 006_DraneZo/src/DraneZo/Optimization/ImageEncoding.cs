/*
 * Lists image encodings, numbered 0 to 3: unchanged, JPEG, Flate and JPEG 2000.
 */
namespace DraneZo.Optimization
{
    public enum ImageEncoding
    {
        Unchanged,
        Jpeg,
        Flate,
        Jpeg2000
    }
}
