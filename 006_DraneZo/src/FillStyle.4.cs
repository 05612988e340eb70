/*
 * Lists five fill kinds: solid, hatch, texture, linear gradient and path gradient.
 */
using System.Drawing.Drawing2D;

internal enum FillStyle
{
    Solid, Hatch, Texture, LinearGradient, PathGradient
}
