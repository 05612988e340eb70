/*
 * Builds the hexagon's outline as a GraphicsPath from a bounding rectangle and an optional adjust
 * value, and HexagonPoints gives a plain six-point version. BuildPath widens the box so the side
 * vertices reach its edges, then draws twelve segments alternating between an outer and an inner
 * ellipse.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Defines a hexagon auto shape.
/// </summary>
internal sealed class HexagonShape3 : ShapeBase
{
  internal HexagonShape3(RenderContext c, float e, float g, ShapeOptions2 i)
    : base(c, e, g, i)
  {
  }

  internal override GraphicsPath BuildPath(RectangleF c)
  {
    float x = c.X;
    float y = c.Y;
    float num = c.Width;
    float num2 = c.Height;
    float num3 = 0f;
    // The inset is height times the first adjust value, or 28868, over ShapeScale; both branches
    // use the height, as Min of a wide box and Max of a tall one are each its height.
    if (null != RenderContext2.GetFrame() && RenderContext2.GetFrame().AdjustValues.Count > 0)
    {
      num3 = ((num > num2) ? (Math.Min(num, num2) * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale) : (Math.Max(num, num2) * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale));
    }
    else if (num > num2)
    {
      num3 = Math.Min(num, num2) * 28868f / ShapeScale;
    }
    else
    {
      num3 = Math.Max(num, num2) * 28868f / ShapeScale;
    }
    // Widening by 1/cos 30° and shifting x left by half the gain keeps the box centred: width 100
    // becomes about 115.47 and x drops about 7.74.
    num = (float)(num / Math.Cos(AngleConverter2.ToRadians(30.0)));
    float num4 = num2 / 2f - num3;
    float num5 = num2 - 2f * num4;
    float num6 = num5 * num / num2;
    x = (float)((double)x - (double)num * (1.0 - Math.Cos(AngleConverter2.ToRadians(30.0))) / 2.0);
    GraphicsPath graphicsPath = new GraphicsPath();
    PointF[] array = new PointF[3];
    // Each pass links the outer vertex at −30+60i degrees, an inner point at 60i on the num6 by
    // num5 ellipse, and the next outer vertex; −sin makes y grow downward.
    for (int i = 0; i < 6; i++)
    {
      array[0] = new PointF((float)(int)((double)x + (double)(num / 2f) + Math.Cos(AngleConverter2.ToRadians(-30 + i * 60)) * (double)num / 2.0), (float)(int)((double)y + (double)(num2 / 2f) + -Math.Sin(AngleConverter2.ToRadians(-30 + i * 60)) * (double)num2 / 2.0));
      array[2] = new PointF((float)(int)((double)x + (double)(num / 2f) + Math.Cos(AngleConverter2.ToRadians(-30 + (i + 1) * 60)) * (double)num / 2.0), (float)(int)((double)y + (double)(num2 / 2f) + -Math.Sin(AngleConverter2.ToRadians(-30 + (i + 1) * 60)) * (double)num2 / 2.0));
      array[1] = new PointF((float)(int)((double)x + (double)(num / 2f) + Math.Cos(AngleConverter2.ToRadians(i * 60)) * (double)num6 / 2.0), (float)(int)((double)y + (double)(num2 / 2f) + -Math.Sin(AngleConverter2.ToRadians(i * 60)) * (double)num5 / 2.0));
      graphicsPath.AddLine(array[0], array[1]);
      graphicsPath.AddLine(array[1], array[2]);
    }
    return graphicsPath;
  }

  internal static PointF[] HexagonPoints(RectangleF c)
  {
    float Width = c.Width;
    float Height = c.Height;
    float num = c.X;
    float num2 = c.X + Width;
    float Y = c.Y;
    float num3 = c.Y + Height;
    float num4 = num + Width / 2f;
    float h = Height;
    // Points run top, upper left, lower left, bottom, lower right, upper right; with Y 0 and
    // height 100, sin 150° and sin 210° put the sides at 25 and 75.
    PointF[] array = new PointF[6];
    array[0] = new PointF(num4, Y);
    array[1] = new PointF(num, (float)((double)Y + (double)(h / 2f) - Math.Sin(AngleConverter2.ToRadians(150.0)) * (double)h / 2.0));
    array[2] = new PointF(num, (float)((double)Y + (double)(h / 2f) - Math.Sin(AngleConverter2.ToRadians(210.0)) * (double)h / 2.0));
    array[3] = new PointF(num4, num3);
    array[4] = new PointF(num2, array[2].Y);
    array[5] = new PointF(num2, array[1].Y);
    return array;
  }
}
