/// <summary>
/// Builds a closed pie-slice path from the shape's first two adjust values, or from 0 to 270 when
/// they are missing. Its bounds are fitted into the inscribed rectangle unless fixed bounds apply.
/// </summary>
internal sealed class PieArcShape : ShapeBase
{
    internal PieArcShape(RenderContext c, float e, float g, ShapeOptions2 i) : base(c, e, g, i)
    {
    }
    internal override System.Drawing.Drawing2D.GraphicsPath BuildArcPath(System.Drawing.RectangleF c)
    {
        float e;
        float g;

        float i = this.OffsetX;
        float o = this.OffsetY;
        float v = c.Width;
        float x = c.Height;
        System.Drawing.Drawing2D.GraphicsPath y = new System.Drawing.Drawing2D.GraphicsPath();
        e = 0;
        g = 0;
        if (this.ShapeData.GetFrame() != null)
        {
            if (this.ShapeData.GetFrame().AdjustValues.Count > 1)
            {
                // The raw values are divided by 60000 before use as angles, so 5400000 becomes 90.
                e = System.Convert.ToSingle(this.ShapeData.GetFrame().AdjustValues[0]) / 60000f;
                g = System.Convert.ToSingle(this.ShapeData.GetFrame().AdjustValues[1]) / 60000f;
            }
            else
            {
                e = 0f;
                g = 270f;
            }
        }
        else
        {
            e = 0f;
            g = 270f;
        }
        // The sweep runs from start to end and wraps past 360. A start of 270 and an end of 90
        // sweep 180, and equal angles sweep a full 360.
        if (g > e)
        {
            y.AddPie(i, o, v, x, e, g - e);
        }
        else
        {
            y.AddPie(i, o, v, x, e, 360f + g - e);
        }
        y.CloseFigure();
        return y;
    }

    internal override System.Drawing.RectangleF AdjustBounds(System.Drawing.RectangleF c)
    {
        if (this.TryGetFixedBounds(ref c))
        {
            return c;
        }
        return CellShapeRenderer.GetInscribedRect(c);
    }
}
