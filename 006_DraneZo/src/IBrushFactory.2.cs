/*
 * Creates an ITextSource from a name and a System.Drawing color.
 */
using System.Drawing;

internal interface IBrushFactory
{
    ITextSource CreateBrush(string name, Color color);
}
