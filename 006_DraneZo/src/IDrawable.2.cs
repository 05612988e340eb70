/*
 * Declares drawing through an XfaBuilder at a given location and size, combined with the color
 * scheme and sizing interfaces.
 */
using System.Drawing;

internal interface IDrawable : IColorScheme, ISizable
{
    void DrawAt(XfaBuilder builder, System.Drawing.PointF location, System.Drawing.SizeF size);
}
