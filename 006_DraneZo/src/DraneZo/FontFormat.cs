/*
 * Lists four font formats with explicit values from zero to three.
 */
namespace DraneZo
{
    internal enum FontFormat
    {
        TTF = 0,
        Type1 = 1,
        CFF = 2,
        OTF = 3,
    }
}
