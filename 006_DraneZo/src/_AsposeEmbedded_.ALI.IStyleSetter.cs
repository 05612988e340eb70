/*
 * Sets a color and a float width for the entry at an integer index.
 */
using System.Drawing;

internal interface IStyleSetter
{
    void SetColor(int index, Color color, float width);
}
