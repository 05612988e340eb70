/*
 * Renders a shape as a rectangle: DrawFrame fills along a rectangle path, outlines the rectangle
 * and adds a hyperlink annotation, and Render then resolves flips through the parent groups before
 * drawing the body. When the combined code is 2 or 4 the canvas is mirrored about the shape's
 * horizontal centre; with rasterize set on a non-interactive shape the body goes through an
 * offscreen canvas and ThreeDRenderer, otherwise straight to RenderShape.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;

internal sealed class WordArtRenderer : ShapeBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool rasterize;

    internal WordArtRenderer(RenderContext c, float e, float g, ShapeOptions2 i)
      : base(c, e, g, (ShapeObject) i)
    {
      // Word art with a font size over 14 switches the canvas to anti-aliased text.
      if (i.shape.IsWordArt && (double) i.GetFont().Size > 14.0)
        c.ApplyTextHinting(TextRenderingHint.AntiAlias, true);
    }

    private void DrawFrame(RenderContext c, ShapeObject e)
    {
      this.RenderShape();
      System.Drawing.RectangleF bounds = e.GetRectangle();
      if (!e.GetLeftHandle().IsNone())
      {
        GraphicsPath path = this.CreatePath(bounds);
        e.SetPath(path);
        // The angle is negated only for the fill when exactly one of IsPrinted and IsLocked2 holds
        // and IsRotationHandled is false, then set back.
        AngleSetting angle = e.GetLeftHandle().GetFormat().GetAngle();
        float num = angle.GetValue();
        if (!this.IsRotationHandled(e))
          angle.SetValue(e.IsPrinted() ^ e.IsLocked2() ? -num : num);
        this.FillInterior(c, this.OffsetX, this.OffsetY, bounds.Width, bounds.Height);
        angle.SetValue(num);
      }
      if (!e.GetRightHandle().IsHidden())
      {
        ArrowKind beginArrow = e.GetRightHandle().GetBeginArrow();
        ArrowKind endArrow = e.GetRightHandle().GetEndArrow();
        // Arrows are removed so the pen draws no arrowheads on the outline, then restored after
        // drawing.
        e.GetRightHandle().SetBeginArrow(ArrowKind.None);
        e.GetRightHandle().SetEndArrow(ArrowKind.None);
        LinePen pen = ShapeGeometry.CreatePen(e.GetRightHandle());
        // Weights up to 1 use an integer rectangle with truncated coordinates, so 10.7 becomes 10;
        // heavier lines keep float positions.
        if ((double) e.GetRightHandle().GetWeight() <= 1.0)
          c.DrawRectangle(pen, new Rectangle((int) e.GetLeft(), (int) e.GetTop(), (int) e.GetWidth(), (int) e.GetHeight()));
        else
          c.DrawRectangle(pen, e.GetLeft(), e.GetTop(), e.GetWidth(), e.GetHeight());
        e.GetRightHandle().SetBeginArrow(beginArrow);
        e.GetRightHandle().SetEndArrow(endArrow);
      }
      Hyperlink hyperlink = e.shape.Hyperlink;
      if (hyperlink == null || hyperlink.Address == null || !e.IsInteractive)
        return;
      c.Annotate(e.GetRectangle(), hyperlink.Address);
    }

    internal override GraphicsPath CreatePath(System.Drawing.RectangleF c)
    {
      GraphicsPath path = new GraphicsPath();
      path.AddRectangle(c);
      return path;
    }

    internal override void Render()
    {
      this.DrawFrame(this.GraphicsCanvas, this.RenderContext2);
      System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(this.RenderContext2.GetRectangle().Location, this.RenderContext2.GetRectangle().Size);
      bool flipHorizontal = this.RenderContext2.IsPrinted();
      bool flipVertical = this.RenderContext2.IsLocked2();
      if (!this.RenderContext2.IgnoreGroupFlip)
      {
        // Each flipped group toggles the flags, so a flipped shape inside one flipped group ends
        // up unflipped.
        for (GroupShape group = this.RenderContext2.shape.GetParentShape() as GroupShape; group != null; group = group.GetParentShape() as GroupShape)
        {
          flipHorizontal ^= group.IsFlippedHorizontally;
          flipVertical ^= group.IsFlippedVertically;
        }
      }
      float centerX = bounds.X + bounds.Width / 2f;
      int flipCode = ShapeGeometry.GetCombinationCode(flipHorizontal, flipVertical);
      if (flipCode == 2 || flipCode == 4)
      {
        // Maps x to 2·centerX − x: for bounds at x 100 and width 50, x 100 goes to 150.
        using (Matrix mirror = new Matrix(-1f, 0.0f, 0.0f, 1f, centerX * 2f, 0.0f))
          this.GraphicsCanvas.MultiplyTransform(mirror);
      }
      int imageKind = ImageFactory.DefaultKind;
      if (this.rasterize && !this.RenderContext2.IsInteractive)
      {
        // Canvas size rounds the bounds to whole pixels: 49.5 by 20.2 gives 50 by 20.
        using (RenderContext canvas = ImageFactory.CreateCanvas(imageKind, (int) ((double) bounds.Width + 0.5), (int) ((double) bounds.Height + 0.5), ImageFormat.Png, this.GraphicsCanvas.GetPrintOptions(), (Stream) null, (IStateFlags) null, this.GraphicsCanvas.GetContext()))
        {
          new WordArtRenderer(canvas, this.OffsetX, this.OffsetY, (ShapeOptions2) this.RenderContext2).Draw();
          ThreeDRenderer renderer = new ThreeDRenderer(bounds, bounds, canvas.RenderBitmap(), this.RenderContext2.shape.ThreeDFormat);
          Bitmap bitmap = renderer.GetResult().ToBitmap();
          // Centres the bitmap within bounds whatever size ThreeDRenderer returns.
          float left = bounds.X + (bounds.Width - (float) bitmap.Width) / 2f;
          float top = bounds.Y + (bounds.Height - (float) bitmap.Height) / 2f;
          this.GraphicsCanvas.DrawImage((Image) bitmap, left, top, (float) bitmap.Width, (float) bitmap.Height);
          bitmap.Dispose();
        }
      }
      else
      {
        base.RenderShape(bounds);
      }
    }
}
