/*
 * Creates an IDisposableSource2 from a string value and a System.Drawing Color.
 */
using System.Drawing;

internal interface IColorParser
{
    IDisposableSource2   Create(string value, Color color);
}
