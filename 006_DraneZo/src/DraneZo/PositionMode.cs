/*
 * Five placement modes with default numbering, so Center is zero.
 */
namespace DraneZo
{
    internal enum PositionMode
    {
        Center,

        Inset,

        Outset,

        Left,

        Right,
    }
}
