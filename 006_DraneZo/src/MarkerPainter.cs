/*
 * Draws a round marker centred in an x by y cell: a WhiteSmoke disc outlined in scaled DarkGray,
 * plus a black inner disc when binn is set.
 */
using System;
using System.Drawing;

internal sealed class MarkerPainter : CellLayout
{
public override void Draw(PageRenderer4 context, IPrintSession g, float x, float y, RenderOptions9 style)
{
// A width of 10 and a height of 8 give a radius of (8 - 0.7) / 2 = 3.65.
float radius = (Math.Min(x, y) - 0.7f) / 2.0f;
float centerX = x / 2.0f;
float centerY = y / 2.0f;
g.GetGraphics().__nabce061c864cc142180ba4b9(((IGraphicsFactory)context.GetFactory()).SetMatrix(1f, 0f, 0f, 1f, centerX, centerY));
context.DrawCircle(radius);
g.GetGraphics().__n81eefd57e1ebf15ed39192ba(context.GetFactory().CreateSolidBrush(Color.WhiteSmoke));
context.RenderSetup(context.GetFactory().CreateSolidBrush(context.ScaleColor(Color.DarkGray)), 0.7f);
g.SetClip2((FillRule3)0);
if (binn)
{
float innerRadius = radius * 0.428f;
g.GetGraphics().__n81eefd57e1ebf15ed39192ba(context.GetFactory().CreateSolidBrush(Color.Black));
context.DrawCircle(innerRadius);
g.SetFill((FillRule3)0);
}
}
}
