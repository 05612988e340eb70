/*
 * Returns the palette as a uint array from one parameterless call.
 */
using System.Linq.Expressions;

internal interface IPaletteSource
{
    uint[] GetPalette();
}
