/*
 * Four movement directions, numbered 0 to 3 starting from RIGHT.
 */
namespace DraneZo
{
    internal enum Direction
    {
        RIGHT = 0,
        LEFT = 1,
        UP = 2,
        DOWN = 3
    }
}
