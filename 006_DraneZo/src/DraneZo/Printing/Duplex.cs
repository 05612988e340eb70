/*
 * Lists duplex modes with explicit values, so Vertical is 2 and Horizontal is 3.
 */
namespace DraneZo.Printing
{
    public enum Duplex
    {
#pragma warning disable 1591
        Default = -1,
        Simplex = 1,
        Horizontal = 3,
        Vertical = 2,
#pragma warning restore 1591
    }
}
