/*
 * Creates an INamedResource pen from a name and a System.Drawing Color.
 */
using System.Drawing;

#pragma warning disable
internal interface IColorFactory
{
    INamedResource CreatePen(string name, Color color);
}
