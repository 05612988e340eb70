/*
 * Four alignment options, from Left (0) to Justified (3).
 */
using System.Resources;
using DraneZo;

internal enum TextAlignment
{
    Left,
    Center,
    Right,
    Justified
}
