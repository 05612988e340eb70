/*
 * Creates an ITextReader from a text string and a System.Drawing Color.
 */
using System.Drawing;

internal interface IColorFactory
{
    ITextReader Create(string text, Color color);
}
