/*
 * Sets the color and offset of a color stop chosen by index.
 */
using System.Drawing;
internal interface IColorSetter
{
    void SetColorStop(int index, Color color, float offset);
}
