/*
 * Holds the placement settings of a tiled brush: alignment, two offsets, a scale per axis and a
 * tile mode. Route writes them into a graphics object. It first sets the wrap mode, then appends
 * to graphics.auxd() a scale, an alignment translation and the fixed offset, in that order. Each
 * of these uses MatrixOrder.Append, so the translations are appended after the scale. CreateCopy
 * builds a new instance that carries the same six settings.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

/// <summary>
/// Represents the pattern
/// </summary>
internal sealed class BrushTransform : IRoutable
{
    private bta alignment;

    private double offsetX;

    private oiv tileMode;

    private double offsetY;

    /// <summary>
    /// Both scale factors start from swp.esyb(1.0). ApplyScale and ApplyAlignment read them through
    /// esye().
    /// </summary>
    private swp scaleX = swp.esyb(1.0);

    private swp scaleY = swp.esyb(1.0);

    public BrushTransform()
    {
    }

    /// <summary>
    /// Create pattern deep copy
    /// </summary>
    public IRoutable CreateCopy()
    {
        // Copies each setting through the public getters and setters. A field added to the class
        // must also be added here, or copies will lose it.
        var v = new BrushTransform();
        v.SetAlignment(this.GetAlignment());
        v.SetOffsetX(this.GetOffsetX());
        v.SetScaleX(this.GetScaleX());
        v.SetOffsetY(this.GetOffsetY());
        v.SetScaleY(this.GetScaleY());
        v.SetTileMode(this.GetTileMode());
        return v;
    }

    /// <summary>
    /// The step order matters. Alignment measures the brush after applying the same factors that
    /// ApplyScale appends. The offset is appended last, so it moves the brush after it has been
    /// aligned.
    /// </summary>
    public void Route(uf graphics, abbd gesture, hvo target)
    {
        this.ApplyTileMode(graphics);
        this.ApplyScale(graphics, target);
        this.ApplyAlignment(graphics, gesture, target);
        this.ApplyOffset(graphics);
    }

    private void ApplyAlignment(uf graphics, abbd gesture, hvo target)
    {
        float dx;
        float dy;
        // The target rectangle sits at the origin and is scaled by the yzp.ggdt factors and
        // scaleX/scaleY, as in ApplyScale, so alignment compares the brush size as drawn with the
        // gesture size.
        var startRectangle = new RectangleF(0, 0, (float)target.cjhf(), (float)target.cjhg());
        GraphicsContext transformMatrix = new GraphicsContext();
        transformMatrix.casd((float)yzp.ggdt(1, target.cjha()), (float)yzp.ggdt(1, target.cjhb()));
        transformMatrix.casd((float)this.scaleX.esye(), (float)this.scaleY.esye());
        startRectangle = transformMatrix.casc(startRectangle);

        // Both rectangles start at the origin, so every difference below depends only on sizes.
        // For the centred cases the same cpp.axkn point is taken from each rectangle.
        var startPoint = cpp.axkn(startRectangle);
        RectangleF endRectangle = gesture.gsvl();
        endRectangle = new RectangleF(0, 0, endRectangle.Width, endRectangle.Height);
        PointF endPoint = cpp.axkn(endRectangle);

        // Calculating Offset
        dx = dy = 0;
        // Each case lines up one edge, or the cpp.axkn point, on each axis. Left and top need no
        // shift because both rectangles start at zero. Example: a brush scaled to 20 wide inside a
        // gesture 100 wide gives dx = 100 - 20 = 80 for every right-hand case.
        switch (this.GetAlignment())
        {
            case bta.TopLeft:
                break;

            case bta.TopCenter:
                dx = endPoint.X - startPoint.X;
                break;

            case bta.TopRight:
                dx = endRectangle.Right - startRectangle.Right;
                break;

            case bta.CenterLeft:
                dy = endPoint.Y - startPoint.Y;
                break;

            case bta.Center:
                dx = endPoint.X - startPoint.X;
                dy = endPoint.Y - startPoint.Y;
                break;

            case bta.CenterRight:
                dy = endPoint.Y - startPoint.Y;
                dx = endRectangle.Right - startRectangle.Right;
                break;

            case bta.BottomLeft:
                dy = endRectangle.Bottom - startRectangle.Bottom;
                break;

            case bta.BottomCenter:
                dy = endRectangle.Bottom - startRectangle.Bottom;
                dx = endPoint.X - startPoint.X;
                break;

            case bta.BottomRight:
                dy = endRectangle.Bottom - startRectangle.Bottom;
                dx = endRectangle.Right - startRectangle.Right;
                break;

            default:
                // Any alignment value other than the nine handled ones throws. Scale has already
                // been appended by then, but no translation has been.
                throw new ArgumentOutOfRangeException();
        }

        graphics.auxd().casf(dx, dy, MatrixOrder.Append);
    }

    private void ApplyScale(uf graphics, hvo target)
    {
        GraphicsContext transformMatrix = new GraphicsContext();
        transformMatrix.casd((float)yzp.ggdt(1, target.cjha()), (float)yzp.ggdt(1, target.cjhb()));
        transformMatrix.casd((float)this.scaleX.esye(), (float)this.scaleY.esye());
        graphics.auxd().casg(transformMatrix, MatrixOrder.Append);
    }

    private void ApplyTileMode(uf graphics)
    {
        // Each of the four tile modes picks one WrapMode and passes it to graphics.auxg. Any other
        // value throws, and since Route runs this step first, that happens before any matrix is
        // changed.
        switch (this.GetTileMode())
        {
            case oiv.TilingType:
                graphics.auxg(WrapMode.Tile);
                break;

            case oiv.TilingNoDistortion:
                graphics.auxg(WrapMode.TileFlipX);
                break;

            case oiv.TilingFast:
                graphics.auxg(WrapMode.TileFlipY);
                break;

            case oiv.TilingFastNoDistortion:
                graphics.auxg(WrapMode.TileFlipXY);
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void ApplyOffset(uf graphics)
    {
        GraphicsContext transformMatrix = new GraphicsContext();
        // The offset is built as its own translation matrix. It is appended after the scale and
        // alignment steps, so it is the last transform step Route adds.
        transformMatrix.casf((float)this.GetOffsetX(), (float)this.GetOffsetY(), MatrixOrder.Append);
        graphics.auxd().casg(transformMatrix, MatrixOrder.Append);
    }

    public bta GetAlignment()
    {
        return this.alignment;
    }

    public void SetAlignment(bta v)
    {
        this.alignment = v;
    }

    public oiv GetTileMode()
    {
        return this.tileMode;
    }

    public void SetTileMode(oiv v)
    {
        this.tileMode = v;
    }

    public swp GetScaleX()
    {
        return this.scaleX;
    }

    public void SetScaleX(swp v)
    {
        this.scaleX = v;
    }

    public swp GetScaleY()
    {
        return this.scaleY;
    }

    public void SetScaleY(swp v)
    {
        this.scaleY = v;
    }

    public double GetOffsetX()
    {
        return this.offsetX;
    }

    public void SetOffsetX(double v)
    {
        this.offsetX = v;
    }

    public double GetOffsetY()
    {
        return this.offsetY;
    }

    public void SetOffsetY(double v)
    {
        this.offsetY = v;
    }
}
