/*
 * Internal-only factory that creates an IStreamResource from a name and a color.
 */
using System.Drawing;

[ComponentVersion(AttributeTarget.Internal)]
internal interface IColorPalette
{
    IStreamResource CreateBrush(string name, Color color);
}
