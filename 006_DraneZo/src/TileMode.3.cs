/*
 * Explicit values 0 to 4, where None is the default value 0.
 */
using System.Security;

enum TileMode
{
    None = 0,
    Tile = 1,
    FlipX = 2,
    FlipY = 3,
    FlipXY = 4
}
