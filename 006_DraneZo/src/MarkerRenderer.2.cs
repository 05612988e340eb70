/*
 * Draws a marker at each point of the PointSeries taken from the context, using the shape, size
 * and color given by the current handler. Execute works out a scale factor, multiplies it into the
 * handler's size value, then picks one of five shapes and hands every point to the matching
 * helper. Each helper builds one or more paths centred on the point, applies a fill or a pen made
 * from the color, and passes each path to the handler's drawing call in turn. A shape outside the
 * five draws nothing.
 */
using System;
using System.Drawing;

internal sealed class MarkerRenderer : GuardedOperation
{
    protected override void Execute()
    {
        // The points are read from the parent series once and reused for whichever shape is drawn.
        PointSeries parent = GetContext() as PointSeries;
        PointF[] points = parent.gxvt();
        // Scale stays 100 unless the handler's cldz() reports gnnp(). In that case it is a
        // thousandth of the larger side of gnnm(): for example, a 200 by 400 rectangle gives 400 *
        // 0.1 / 100 = 0.4.
        float scale = 100f;
        if (GetCurrentHandler().cldz().gnnp())
        {
            float val = GetCurrentHandler().cldz().gnnm().Size.Height;
            RectangleF rect = GetCurrentHandler().cldz().gnnm();
            scale = Math.Max(val, rect.Size.Width) * 0.1f / 100f;
        }

        // Marker size is the handler's clgo() value times the scale, so 15 with a scale of 0.4
        // gives 6.
        double size = GetCurrentHandler().clgo() * scale;
        if (MarkerShape2.DOT == GetCurrentHandler().clgm())
        {
            PointF[] array = points;
            foreach (PointF point in array)
            {
                DrawCircle(point, size, GetCurrentHandler().clgl(), isFill: true);
            }
        }
        else if (MarkerShape2.CIRCLE == GetCurrentHandler().clgm())
        {
            PointF[] array = points;
            foreach (PointF point in array)
            {
                DrawCircle(point, size, GetCurrentHandler().clgl(), isFill: false);
            }
        }
        else if (MarkerShape2.CROSS == GetCurrentHandler().clgm())
        {
            PointF[] array = points;
            foreach (PointF point in array)
            {
                DrawCross(point, size, GetCurrentHandler().clgl());
            }
        }
        else if (MarkerShape2.PLUS == GetCurrentHandler().clgm())
        {
            PointF[] array = points;
            foreach (PointF point in array)
            {
                DrawPlus(point, size, GetCurrentHandler().clgl());
            }
        }
        else
        {
            if (MarkerShape2.ASTERISK != GetCurrentHandler().clgm())
            {
                return;
            }

            PointF[] array = points;
            foreach (PointF point in array)
            {
                DrawAsterisk(point, size, GetCurrentHandler().clgl());
            }
        }
    }

    /// <summary>
    /// Builds an arc path inside the d-by-d square centred on p. For example, p (50,50) and d 10
    /// give the rectangle (45, 45, 10, 10). A filled marker gets a ContextBinding and an outlined
    /// one gets a PenSettings.
    /// </summary>
    private void DrawCircle(PointF p, double d, ColorValue6 color, bool isFill)
    {
        double half = d / 2.0;
        PathElement path = ArcBuilder.gvud(new RectangleF((float)((double)p.X - half), (float)((double)p.Y - half), (float)d, (float)d));
        if (isFill)
        {
            path.__nd8bd08f7696c346549c81b1e(new ContextBinding(color));
        }
        else
        {
            path.__nce801cbca4026f92ad836163(new PenSettings(color));
        }

        GetCurrentHandler().__nc062bf116f2502370ed6eb7f(path);
    }

    /// <summary>
    /// Draws the two diagonals of the d-by-d square centred on p, each as its own stroked path.
    /// </summary>
    private void DrawCross(PointF p, double d, ColorValue6 color)
    {
        double half = d / 2.0;
        PointF[] points = new PointF[2]
        {
            new PointF((float)((double)p.X - half), (float)((double)p.Y - half)),
            new PointF((float)((double)p.X + half), (float)((double)p.Y + half))
        };
        PathElement path = PathElement.bulm(points, false);
        path.__nce801cbca4026f92ad836163(new PenSettings(color));
        GetCurrentHandler().__nc062bf116f2502370ed6eb7f(path);
        points = new PointF[2]
        {
            new PointF((float)((double)p.X - half), (float)((double)p.Y + half)),
            new PointF((float)((double)p.X + half), (float)((double)p.Y - half))
        };
        path = PathElement.bulm(points, false);
        path.__nce801cbca4026f92ad836163(new PenSettings(color));
        GetCurrentHandler().__nc062bf116f2502370ed6eb7f(path);
    }

    /// <summary>
    /// Draws a vertical and a horizontal segment of length d that cross at p, each as its own
    /// stroked path.
    /// </summary>
    private void DrawPlus(PointF p, double d, ColorValue6 color)
    {
        double half = d / 2.0;
        PointF[] points = new PointF[2]
        {
            new PointF(p.X, (float)((double)p.Y - half)),
            new PointF(p.X, (float)((double)p.Y + half))
        };
        PathElement path = PathElement.bulm(points, false);
        path.__nce801cbca4026f92ad836163(new PenSettings(color));
        GetCurrentHandler().__nc062bf116f2502370ed6eb7f(path);
        points = new PointF[2]
        {
            new PointF((float)((double)p.X - half), p.Y),
            new PointF((float)((double)p.X + half), p.Y)
        };
        path = PathElement.bulm(points, false);
        path.__nce801cbca4026f92ad836163(new PenSettings(color));
        GetCurrentHandler().__nc062bf116f2502370ed6eb7f(path);
    }

    /// <summary>
    /// Draws a vertical stroke of length d plus two crossed strokes that span d across but only
    /// half of d up and down. For example, d 8 gives ends at (x-4, y-2) and (x+4, y+2).
    /// </summary>
    private void DrawAsterisk(PointF p, double d, ColorValue6 color)
    {
        double half = d / 2.0;
        double quarter = d / 4.0;
        PointF[] points = new PointF[2]
        {
            new PointF(p.X, (float)((double)p.Y - half)),
            new PointF(p.X, (float)((double)p.Y + half))
        };
        PathElement path = PathElement.bulm(points, false);
        path.__nce801cbca4026f92ad836163(new PenSettings(color));
        GetCurrentHandler().__nc062bf116f2502370ed6eb7f(path);
        points = new PointF[2]
        {
            new PointF((float)((double)p.X - half), (float)((double)p.Y - quarter)),
            new PointF((float)((double)p.X + half), (float)((double)p.Y + quarter))
        };
        path = PathElement.bulm(points, false);
        path.__nce801cbca4026f92ad836163(new PenSettings(color));
        GetCurrentHandler().__nc062bf116f2502370ed6eb7f(path);
        points = new PointF[2]
        {
            new PointF((float)((double)p.X - half), (float)((double)p.Y + quarter)),
            new PointF((float)((double)p.X + half), (float)((double)p.Y - quarter))
        };
        path = PathElement.bulm(points, false);
        path.__nce801cbca4026f92ad836163(new PenSettings(color));
        GetCurrentHandler().__nc062bf116f2502370ed6eb7f(path);
    }
}
