/*
 * Single setter that assigns a Color, together with a float, to an int-keyed slot.
 */
using System.Drawing;

internal interface IPaletteEditor
{
    //
    // Instance methods
    //
    void SetColor(int p0, Color p1, float p2);
}
