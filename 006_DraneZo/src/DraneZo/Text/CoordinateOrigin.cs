/*
 * Chooses the coordinate origin: the baseline (0) or the descender (1).
 */
namespace DraneZo.Text
{
    public enum CoordinateOrigin
    {
        BaseLine,
        Descender
    }
}
