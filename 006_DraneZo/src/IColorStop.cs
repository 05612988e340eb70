/*
 * Adds a color stop: a color at a float offset, placed by an integer index.
 */
using System.Drawing;

internal interface IColorStop
{
    void AddColorStop(int index, Color color, float offset);
}
