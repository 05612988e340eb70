/*
 * Draws a rounded-rectangle shape with System.Drawing. Corner size comes from the frame's first
 * buyr value divided by ShapeScale and applied to the shorter side, or 20% of that side when there
 * is no value; the same rule drives the outline path and the text inset. With an enabled 3D format
 * (cewv) whose cewu() and ceww() are both positive, or with any rotation, Draw fills a bitmap and
 * passes it to a scene renderer instead of the base drawing, recording the rotation in isRotated
 * for DrawBody.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using Aspose.Cells.Drawing;

internal sealed class RoundedRectangleShape : ShapeBase
{
    /// <summary>
    /// Written only by Draw, and only when an enabled 3D format exists, so DrawBody sees the value
    /// from the last such Draw, false before any.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool isRotated;

    internal RoundedRectangleShape(RenderContext context, float left, float top, ShapeOptions2 options)
        : base(context, left, top, (ShapeObject)options)
    {
    }

    /// <summary>
    /// Example without frame values: a 100 by 40 box gives radius 8 and diameter 16; a frame value
    /// equal to ShapeScale would make the radius the whole shorter side.
    /// </summary>
    private float GetCornerDiameter(RectangleF bounds)
    {
        float radius;
        if (RenderContext2.GetFrame() != null)
        {
            if (RenderContext2.GetFrame().buyr.Count > 0)
            {
                radius = Math.Min(bounds.Width, bounds.Height) * Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale;
            }
            else
            {
                radius = Math.Min(bounds.Width, bounds.Height) * 0.2f;
            }
        }
        else
        {
            radius = Math.Min(bounds.Width, bounds.Height) * 0.2f;
        }

        return radius * 2f;
    }

    internal override GraphicsPath CreateOutlinePath(RectangleF bounds)
    {
        GraphicsPath result = new GraphicsPath();
        float diameter = GetCornerDiameter(bounds);
        // A frame value of zero or less gives a square-cornered rectangle.
        if (diameter <= 0f)
        {
            result.AddRectangle(bounds);
            result.CloseFigure();
            return result;
        }

        // One diameter-sized box moves clockwise through the corners, top-left, top-right,
        // bottom-right, bottom-left; each 90-degree arc is joined to the next by a straight edge.
        SizeF size = new SizeF(diameter, diameter);
        RectangleF rect = new RectangleF(bounds.Location, size);
        result.AddArc(rect, 180f, 90f);
        rect.X = bounds.Right - diameter;
        result.AddArc(rect, 270f, 90f);
        rect.Y = bounds.Bottom - diameter;
        result.AddArc(rect, 0f, 90f);
        rect.X = bounds.Left;
        result.AddArc(rect, 90f, 90f);
        result.CloseFigure();
        return result;
    }

    internal override void Draw(RenderContext context, float x, float y, float width, float height)
    {
        ThreeDFormat threeDFormat = RenderContext2.shape.ceim();
        if (threeDFormat != null && threeDFormat.cewv())
        {
            // A non-zero rotation about any axis counts as rotated.
            bool rotated = threeDFormat.RotationX != 0.0 || threeDFormat.RotationY != 0.0 || threeDFormat.RotationZ != 0.0;
            isRotated = rotated;
            if ((threeDFormat.cewu() > 0 && threeDFormat.ceww() > 0) || rotated)
            {
                bool useGroupBounds = false;
                // For grouped shapes whose group 3D format reports cews(), the group's bounds
                // become the renderer's reference area.
                if (RenderContext2.xax)
                {
                    ThreeDFormat groupFormat = RenderContext2.shape.Group.ceim();
                    if (groupFormat != null && groupFormat.cews())
                    {
                        useGroupBounds = true;
                    }
                }

                RectangleF bounds = new RectangleF(x, y, width, height);
                // The fill is drawn at the origin of a bitmap sized by rounding width and height
                // to whole pixels.
                RectangleF localBounds = new RectangleF(0f, 0f, bounds.Width, bounds.Height);
                GraphicsPath outlinePath = CreateOutlinePath(localBounds);
                Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), outlinePath);
                Image image = new Bitmap((int)(bounds.Width + 0.5), (int)(bounds.Height + 0.5));
                Graphics graphics = Graphics.FromImage(image);
                try
                {
                    // A brush factory yields a separate brush, disposed here; the original brush
                    // is disposed after the graphics.
                    Brush fillBrush = (brush is IBrushFactory) ? ((IBrushFactory)brush).CreateBrush() : brush;
                    graphics.FillRectangle(fillBrush, localBounds);
                    if (fillBrush != brush)
                    {
                        fillBrush.Dispose();
                    }
                }
                finally
                {
                    if (graphics != null)
                    {
                        ((IDisposable)graphics).Dispose();
                    }
                }

                brush.Dispose();
                outlinePath.Dispose();
                float diameter = GetCornerDiameter(bounds);
                // With no rounded corners the fzd renderer replaces the bevel renderer.
                SceneRenderer renderer = ((!(diameter <= 0f)) ? new BevelImageRenderer(diameter, bounds, useGroupBounds ? RenderContext2.shape.Group.cejx() : bounds, (Bitmap)image, threeDFormat) : new fzd(bounds.Width, bounds.Height, (Bitmap)image, threeDFormat));
                Bitmap bitmap = renderer.BuildScene().beec();
                // The scene bitmap is centred on the box; for example width 100 and bitmap width
                // 120 put it 10 units left of bounds.X.
                float drawX = bounds.X + (bounds.Width - (float)bitmap.Width) / 2f;
                float drawY = bounds.Y + (bounds.Height - (float)bitmap.Height) / 2f;
                context.DrawImage(bitmap, drawX, drawY, bitmap.Width, bitmap.Height);
                bitmap.Dispose();
                image.Dispose();
                return;
            }
        }

        base.Draw(context, x, y, width, height);
    }

    internal override void DrawBody()
    {
        // The text area is the shape rectangle, narrowed by GetTextBounds unless bucq returns
        // true.
        RectangleF bounds = RenderContext2.GetRectangle();
        if (!bucq(ref bounds))
        {
            bounds = GetTextBounds(bounds);
        }

        int imageType = ImageFactory.bqts;
        // For a rotated shape the text is drawn by a second shape on an offscreen PNG context of
        // the rectangle's size, then passed through kel with the 3D format and centred from bucg,
        // buch.
        if (isRotated)
        {
            RectangleF rectangleF = RenderContext2.GetRectangle();
            using RenderContext imageContext = ImageFactory.bqtu(imageType, (int)(rectangleF.Width + 0.5), (int)(rectangleF.Height + 0.5), ImageFormat.Png, GraphicsCanvas.GetPrintOptions(), null, null, GraphicsCanvas.GetContext());
            new RoundedRectangleShape(imageContext, bucg, buch, (ShapeOptions2)RenderContext2).lyf(bounds);
            kel scene = new kel(bounds, rectangleF, imageContext.RenderBitmap(), RenderContext2.shape.ThreeDFormat);
            Bitmap bitmap = scene.BuildScene().beec();
            float drawX = bucg + (bounds.Width - (float)bitmap.Width) / 2f;
            float drawY = buch + (bounds.Height - (float)bitmap.Height) / 2f;
            GraphicsCanvas.DrawImage(bitmap, drawX, drawY, bitmap.Width, bitmap.Height);
            bitmap.Dispose();
        }
        else
        {
            base.lyf(bounds);
        }
    }

    internal override RectangleF GetContentBounds(RectangleF bounds)
    {
        return bounds;
    }

    /// <summary>
    /// Insets the box to the rectangle inscribed in the top-left corner circle's box, applying that
    /// inset on every side. Example: box (0,0,100,40), radius 8 and an inscribed rect at (2,2) give
    /// margins 2 and result (2,2,96,36).
    /// </summary>
    private RectangleF GetTextBounds(RectangleF bounds)
    {
        float radius = 0f;
        if (RenderContext2.GetFrame() != null)
        {
            if (RenderContext2.GetFrame().buyr.Count > 0)
            {
                radius = Math.Min(bounds.Width, bounds.Height) * Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale;
            }
            else
            {
                radius = Math.Min(bounds.Width, bounds.Height) * 0.2f;
            }
        }
        else
        {
            radius = Math.Min(bounds.Width, bounds.Height) * 0.2f;
        }

        if (radius <= 0f)
        {
            return bounds;
        }

        float diameter = radius * 2f;
        SizeF size = new SizeF(diameter, diameter);
        RectangleF inscribed = CellShapeRenderer.GetInscribedRect(new RectangleF(bounds.Location, size));
        float marginX = inscribed.X - bounds.X;
        float marginY = inscribed.Y - bounds.Y;
        // With no children and the text body's ceue flag set, the horizontal margin grows by 1 and
        // no vertical margin is removed.
        if (RenderContext2.GetChildren().Count == 0 && RenderContext2.shape.TextBody.cerd().ceue)
        {
            marginX += 1f;
            marginY = 0f;
        }

        float x = inscribed.X;
        float y = inscribed.Y;
        return new RectangleF(x, y, bounds.Width - 2f * marginX, bounds.Height - 2f * marginY);
    }
}
