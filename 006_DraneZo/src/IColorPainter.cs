/*
 * Contract taking an int, a System.Drawing Color and a float in one call.
 */
using System.Drawing;

internal interface IColorPainter
{
    void GetToken(int start, Color num, float end);
}
