using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Tiled image fill with an anchor, a scale and an offset.
/// </summary>
internal sealed class BrushFill : INodeBuilder
{

    public BrushFill()
    {
    }

    /// <summary>
    /// Method to clone the object
    /// </summary>
    /// <returns></returns>
    public INodeBuilder Clone()
    {
        // Copies all six settings, so the clone renders the same fill.
        BrushFill result = new BrushFill();
        result.SetAnchor(GetAnchor());
        result.SetOffsetX(GetOffsetX());
        result.SetScaleX(GetScaleX());
        result.SetOffsetY(GetOffsetY());
        result.SetScaleY(GetScaleY());
        result.SetTileMode(GetTileMode());

        return result;
    }

    /// <inheritdoc />
    public void Render(ImageAsset brush, BoundsSource area, ImageData2 image)
    {
        // setting the tiling type
        this.ApplyTileMode(brush);

        // applying resolution and scale to the matrix
        this.ApplyScale(brush, image);

        // applying the anchor to the matrix
        this.ApplyAlignment(brush, area, image);

        // applying translation to the matrix
        this.ApplyOffset(brush);
    }

    /// <summary>
    /// Shifts the tile so that it is anchored inside the filled area.
    /// </summary>
    /// <param name="brush">
    /// The brush.
    /// </param>
    private void ApplyAlignment
        (ImageAsset brush, BoundsSource area, ImageData2 image)
    {

        // horizontal shift of the tile
        float abscissa = 0;
        float ordinate = 0; // vertical shift of the tile

        // tile size scaled by the pattern scale
        RectangleF tileArea = new
            RectangleF(0, 0, (float)(image.GetWidth()),
                       (float)(image.GetHeight()));

        // Tile size after the resolution factor and the pattern scale, as in ApplyScale. For
        // example, a 100x50 image at factor 1 and scale 2 gives a 200x100 tile.
        TransformMatrix2 transform = new TransformMatrix2();
        transform.Scale((float) UnitConverter2.Convert(1, (image.GetResolutionX())),
                        (float) UnitConverter2.Convert(1, (image.GetResolutionY())));
        transform.Scale((float) this.scaleX.GetValue(),
                        (float) this.scaleY.GetValue());

        tileArea = transform.TransformRect(tileArea);
        PointF tileCenter = GeometryUtil.GetCenter(tileArea);
        RectangleF repeatArea = area.GetBounds();
        // Moved to the origin so shifts are measured from the area's own corner, not its place on
        // the page. Example: area 300 wide, tile 200 wide: TopRight shifts by 100, and TopCenter
        // shifts by 150 - 100 = 50.
        repeatArea = new RectangleF(0, 0, repeatArea.Width, repeatArea.Height);
        PointF areaCenter = GeometryUtil.GetCenter(repeatArea);
        // TopLeft keeps a zero shift. Any anchor outside the nine cases throws.
        switch (GetAnchor())
        {
            case Alignment5.TopLeft:
                break;
            case Alignment5.TopCenter:
                abscissa = areaCenter.X - tileCenter.X;
                break;
            case Alignment5.TopRight:
                abscissa = repeatArea.Right - tileArea.Right;
                break;
            case Alignment5.MiddleLeft:
                ordinate = areaCenter.Y - tileCenter.Y;
                break;
            case Alignment5.Center:
                abscissa = areaCenter.X - tileCenter.X;
                ordinate = areaCenter.Y - tileCenter.Y;
                break;
            case Alignment5.MiddleRight:
                ordinate = areaCenter.Y - tileCenter.Y;
                abscissa = repeatArea.Right - tileArea.Right;
                break;
            case Alignment5.BottomLeft:
                ordinate = repeatArea.Bottom - tileArea.Bottom;
                break;
            case Alignment5.BottomCenter:
                ordinate = repeatArea.Bottom - tileArea.Bottom;
                abscissa = areaCenter.X - tileCenter.X;
                break;
            case Alignment5.BottomRight:
                ordinate = repeatArea.Bottom - tileArea.Bottom;
                abscissa = repeatArea.Right - tileArea.Right;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        // Appended after the scale from ApplyScale, so this shift is not scaled again.
        brush.GetTransform().Translate(abscissa, ordinate, MatrixOrder.Append);
    }

    /// <summary>
    /// Applying resolution and scale to the matrix.
    /// </summary>
    /// <param name="brush">
    /// The brush.
    /// </param>
    private void ApplyScale(ImageAsset brush, ImageData2 image)
    {
        TransformMatrix2 mt = new TransformMatrix2();
        // A per-axis factor from the image resolution is applied first, and the pattern scale is
        // multiplied onto it.
        mt.Scale((float) UnitConverter2.Convert(1, (image.GetResolutionX())),
                 (float) UnitConverter2.Convert(1, (image.GetResolutionY())));

        mt.Scale((float) this.scaleX.GetValue(),
                 (float) this.scaleY.GetValue());

        // Appended, so Render's later anchor and offset translations come after this scaling and
        // are not scaled by it.
        brush.GetTransform().Multiply(mt, MatrixOrder.Append);
    }

    /// <summary>
    /// Sets tile type.
    /// </summary>
    /// <param name="brush">
    /// The brush.
    /// </param>
    private void ApplyTileMode(ImageAsset brush)
    {
        // convert tile mode to wrapping mode
        switch (GetTileMode())
        {
            // Each tile mode maps to the WrapMode of the same name. Any other value throws, so no
            // brush is left with an unset wrap mode.
            case CapStyle2.Tile:
                brush.SetWrapMode(
                    System.Drawing.Drawing2D.WrapMode.Tile);
                break;
            case CapStyle2.TileFlipX:
                brush.SetWrapMode(
                    System.Drawing.Drawing2D.WrapMode.TileFlipX);
                break;
            case CapStyle2.TileFlipY:
                brush.SetWrapMode(
                    System.Drawing.Drawing2D.WrapMode.TileFlipY);
                break;
            case CapStyle2.TileFlipXY:
                brush.SetWrapMode(
                    System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Applying translation to the matrix.
    /// </summary>
    /// <param name="brush">
    /// The brush.
    /// </param>
    private void ApplyOffset(ImageAsset brush)
    {
        TransformMatrix2 mt = new TransformMatrix2();
        // Added last in Render, so the offset is applied after scaling and alignment and is not
        // scaled.
        mt.Translate((float) GetOffsetX(), (float) GetOffsetY(),
                     System.Drawing.Drawing2D.MatrixOrder.Append);
        brush.GetTransform().Multiply(mt, System.Drawing.Drawing2D.MatrixOrder.Append);

    }
    public Alignment5 GetAnchor()
    {
        return this.anchor;
    }


    public void SetAnchor(Alignment5 value)
    {
        this.anchor = value;
    }

    public CapStyle2 GetTileMode()
    {
        return this.tileMode;
    }


    public void SetTileMode(CapStyle2 value)
    {
        this.tileMode = value;
    }

    public Dimension GetScaleX()
    {
        return this.scaleX;
    }


    public void SetScaleX(Dimension value)
    {
        this.scaleX = value;
    }

    public Dimension GetScaleY()
    {
        return this.scaleY;
    }


    public void SetScaleY(Dimension value)
    {
        this.scaleY = value;
    }

    public double GetOffsetX()
    {
        return this.offsetX;
    }


    public void SetOffsetX(double value)
    {
        this.offsetX = value;
    }

    public double GetOffsetY()
    {
        return this.offsetY;
    }


    public void SetOffsetY(double value)
    {
        this.offsetY = value;
    }

    private Alignment5 anchor;

    private double offsetX;

    /// <summary>
    /// Scales start at 1, so a new fill draws the image at its resolution-derived size. Offsets
    /// start at 0.
    /// </summary>
    private Dimension scaleX = Dimension.Create(1.0);

    private CapStyle2 tileMode;

    private double offsetY;

    private Dimension scaleY = Dimension.Create(1.0);
}
