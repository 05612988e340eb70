/*
 * Draws a ribbon band that enters as an arrow at the upper left and leaves as an arrow at the
 * lower right, with a folded twist at the centre; every size is a fixed fraction of the shape's
 * original rectangle. DrawShapeGraph builds the closed outline and fills it with the shape's fill
 * brush. It then builds a separate fold path and fills it with a darker copy of the same fill,
 * made by painting the brush into a bitmap, scaling each pixel's colour and using the result as a
 * texture. When the shape has a line, the outline, the fold and one extra edge are stroked last.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Rendering
{
  internal class ShapeLeftRightRibbonShape2007 : BaseShape
  {
    internal ShapeLeftRightRibbonShape2007(
      AbstractGraphics g,
      float x,
      float y,
      ShapeShape2007 shape)
      : base(g, x, y, (BaseShapeDrawing) shape)
    {
    }

    internal override void DrawShapeGraph()
    {
      float x = (float) this._x;
      float y = (float) this._y;
      float width = (float) this._shape.OriginalRect.Width;
      float height = (float) this._shape.OriginalRect.Height;
      float centerX = x + width / 2f;
      // For a 200×100 shape: the band is 84 tall, the fold step 16.8, each arrow section 50.4 long
      // and the fold 12 wide. The arrow length follows the height, not the width.
      float ribbonHeight = 0.84f * height;
      float foldHeight = 0.2f * ribbonHeight;
      float arrowLength = 0.6f * ribbonHeight;
      float foldWidth = 0.06f * width;
      // The left part of the band spans y to y+ribbonHeight and the right part spans
      // y+height-ribbonHeight to the bottom. The two arrows are therefore offset vertically by
      // height minus ribbonHeight, 16 in the example.
      PointF leftTip = new PointF(x, (float) ((double) y + (double) ribbonHeight / 2.0));
      PointF leftArrowTop = new PointF((float) ((double) x + (double) arrowLength), y);
      PointF leftUpperInner = new PointF((float) ((double) x + (double) arrowLength), (float) ((double) y + (double) foldHeight));
      PointF upperCenter = new PointF(centerX, (float) ((double) y + (double) foldHeight));
      PointF foldTop = new PointF((float) ((double) centerX + (double) foldWidth / 2.0), (float) ((double) y + 1.25 * (double) foldHeight));
      PointF foldBottom = new PointF((float) ((double) centerX + (double) foldWidth / 2.0), (float) ((double) y + 2.0 * (double) foldHeight));
      PointF rightUpperInner = new PointF((float) ((double) x + (double) width - (double) arrowLength), (float) ((double) y + 2.0 * (double) foldHeight));
      PointF rightArrowTop = new PointF((float) ((double) x + (double) width - (double) arrowLength), (float) ((double) y + (double) height - (double) ribbonHeight));
      PointF rightTip = new PointF((float) ((double) x + (double) width), (float) ((double) y + (double) height - (double) ribbonHeight / 2.0));
      PointF rightArrowBottom = new PointF((float) ((double) x + (double) width - (double) arrowLength), (float) ((double) y + (double) height));
      PointF rightLowerInner = new PointF((float) ((double) x + (double) width - (double) arrowLength), (float) ((double) y + (double) height - (double) foldHeight));
      PointF lowerCenter = new PointF(centerX, (float) ((double) y + (double) height - (double) foldHeight));
      PointF lowerFoldTop = new PointF((float) ((double) centerX - (double) foldWidth / 2.0), (float) ((double) y + (double) height - 1.5 * (double) foldHeight));
      PointF lowerFoldBottom = new PointF((float) ((double) centerX - (double) foldWidth / 2.0), y + ribbonHeight - foldHeight);
      PointF leftLowerInner = new PointF((float) ((double) x + (double) arrowLength), (float) ((double) y + (double) ribbonHeight - (double) foldHeight));
      PointF leftArrowBottom = new PointF((float) ((double) x + (double) arrowLength), (float) ((double) y + (double) ribbonHeight));
      // Each fold rectangle is foldWidth wide and half a fold step tall, centred on centerX;
      // quarter arcs on them round the fold's corners.
      RectangleF upperFoldRect = new RectangleF((float) ((double) centerX - (double) foldWidth / 2.0), (float) ((double) y + (double) foldHeight), foldWidth, foldHeight / 2f);
      RectangleF innerFoldRect = new RectangleF((float) ((double) centerX - (double) foldWidth / 2.0), (float) ((double) y + (double) foldHeight + (double) foldHeight / 2.0), foldWidth, foldHeight / 2f);
      RectangleF lowerFoldRect = new RectangleF((float) ((double) centerX - (double) foldWidth / 2.0), (float) ((double) y + (double) height - 1.5 * (double) foldHeight), foldWidth, foldHeight / 2f);
      GraphicsState gstate = this._graphics.Save();
      this._graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
      // The outline runs from the left tip along the upper edge to the centre, then through a
      // quarter arc and down the fold to the right arrow and its tip. It returns along the lower
      // edge to the centre, through the lower quarter arc, up the lower fold and back to the left
      // arrow's bottom. CloseFigure returns to the left tip.
      System.Drawing.Drawing2D.GraphicsPath ribbonPath = new System.Drawing.Drawing2D.GraphicsPath();
      ribbonPath.AddLines(new PointF[4]
      {
        leftTip,
        leftArrowTop,
        leftUpperInner,
        upperCenter
      });
      ribbonPath.AddArc(upperFoldRect, -90f, 90f);
      ribbonPath.AddLines(new PointF[8]
      {
        foldTop,
        foldBottom,
        rightUpperInner,
        rightArrowTop,
        rightTip,
        rightArrowBottom,
        rightLowerInner,
        lowerCenter
      });
      ribbonPath.AddArc(lowerFoldRect, 90f, 90f);
      ribbonPath.AddLines(new PointF[4]
      {
        lowerFoldTop,
        lowerFoldBottom,
        leftLowerInner,
        leftArrowBottom
      });
      ribbonPath.CloseFigure();
      System.Drawing.Brush brush = UtilShape2007.GetFillBrush(this._shape.Fill, ribbonPath);
      this._graphics.FillPath(brush, ribbonPath);
      // The fold face takes the lower-right quarter of the upper arc, then a 180°
      // counter-clockwise sweep on innerFoldRect from its top through its left side, then a line
      // to foldBottom.
      System.Drawing.Drawing2D.GraphicsPath foldPath = new System.Drawing.Drawing2D.GraphicsPath();
      foldPath.AddArc(upperFoldRect, 0.0f, 90f);
      foldPath.AddArc(innerFoldRect, -90f, -180f);
      foldPath.AddLine(centerX, foldBottom.Y, foldBottom.X, foldBottom.Y);
      foldPath.CloseFigure();
      RectangleF ribbonBounds = PalDrawingUtil.GetGraphicsPathBounds(ribbonPath);
      RectangleF foldBounds = PalDrawingUtil.GetGraphicsPathBounds(foldPath);
      // The bitmap is sized to the ribbon's right and bottom, not its width and height, so pixel
      // indices equal drawing coordinates from the origin and the fold bounds can index it
      // directly. Adding 0.5 before truncating rounds non-negative values to the nearest pixel.
      using (Bitmap ribbonBitmap = new Bitmap((int) ((double) ribbonBounds.Right + 0.5), (int) ((double) ribbonBounds.Bottom + 0.5)))
      {
        using (Bitmap foldBitmap = new Bitmap((int) ((double) foldBounds.Width + 0.5), (int) ((double) foldBounds.Height + 0.5)))
        {
          using (System.Drawing.Graphics bitmapGraphics = System.Drawing.Graphics.FromImage((Image) ribbonBitmap))
          {
            IGarmenixBrush garmenixBrush = brush as IGarmenixBrush;
            // A System.Drawing.Graphics needs a native brush, so an IGarmenixBrush is unwrapped
            // with GetNative; any other brush is passed as it is.
            bitmapGraphics.FillRectangle(garmenixBrush == null ? brush : garmenixBrush.GetNative(), ribbonBounds);
          }
          int startX = (int) ((double) foldBounds.X + 0.5);
          int startY = (int) ((double) foldBounds.Y + 0.5);
          // Copies the fill pixels under the fold's bounds, keeping alpha and multiplying red,
          // green and blue by 0.85 with truncation; (200,100,40) becomes (170,85,34).
          for (int px = startX; px < startX + foldBitmap.Width; ++px)
          {
            for (int py = startY; py < startY + foldBitmap.Height; ++py)
            {
              System.Drawing.Color pixel = ribbonBitmap.GetPixel(px, py);
              foldBitmap.SetPixel(px - startX, py - startY, System.Drawing.Color.FromArgb((int) pixel.A, (int) ((double) pixel.R * 0.85), (int) ((double) pixel.G * 0.85), (int) ((double) pixel.B * 0.85)));
            }
          }
          Brush shadeBrush = (Brush) new TextureBrush((Image) foldBitmap);
          this._graphics.FillPath(shadeBrush, foldPath);
          shadeBrush.Dispose();
        }
      }
      // Strokes go after both fills so they lie on top. The extra line extends the lower fold's
      // left edge upward from lowerFoldBottom to a quarter fold step above foldBottom: y+67.2 up
      // to y+29.4 in the 200×100 example.
      if (!this._shape.Line.IsNoLine)
      {
        GarmenixPen pen = UtilShape2007.GetPen(this._shape.Line);
        this._graphics.DrawPath(pen, ribbonPath);
        this._graphics.DrawPath(pen, foldPath);
        this._graphics.DrawLine(pen, lowerFoldBottom.X, foldBottom.Y - foldHeight / 4f, lowerFoldBottom.X, lowerFoldBottom.Y);
      }
      ribbonPath.Dispose();
      foldPath.Dispose();
      brush.Dispose();
      this._graphics.Restore(gstate);
    }
  }
}
