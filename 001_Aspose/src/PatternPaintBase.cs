/*
 * Base for pattern paints: the constructor keeps copies of the page's current transform and, if
 * present, its initial transform, and WriteTransform combines them with the subclass's
 * CreateTransform into a matrix written as numbers after a fixed prefix. CreateFor returns a
 * TexturePatternPaint for texture and hatch brushes and null for any other brush.
 */
using Aspose.Cells;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

internal abstract class PatternPaintBase : Canvas2
{
    protected PdfResourceRegistry resources;
    protected ResourceRegistry registry;
    protected PathPainter painter;
    protected float scale = 1f;
    private Matrix baseTransform;
    private Matrix initialTransform;

    internal PatternPaintBase(BlockStore c)
      : base(c)
    {
      this.resources = new PdfResourceRegistry(c);
      this.registry = new ResourceRegistry();
      this.painter = new PathPainter(this.Store, this.resources, this.registry, this.Store.GetPage(), (Canvas2) this);
      // Cloned so later changes to the page state do not reach the matrix WriteTransform uses.
      this.baseTransform = this.Store.GetPage().GetState().GetTransform().Clone();
      Matrix matrix = this.Store.GetPage().GetState().GetInitialTransform();
      if (matrix == null)
        return;
      this.initialTransform = matrix.Clone();
    }

    internal override void WriteStyle(PdfWriter2 c)
    {
      c.WriteAttribute(StringTable.GetString(-301245151), StringTable.GetString(-301290126));
      c.WriteAttribute(StringTable.GetString(-301290141), this.PatternKind());
    }

    internal static PatternPaintBase CreateFor(Brush c, BlockStore e)
    {
      switch (c)
      {
        case TextureBrush _:
          return (PatternPaintBase) new TexturePatternPaint(e, (TextureBrush) c);
        case HatchBrushWrapper _:
          return (PatternPaintBase) new TexturePatternPaint(e, (HatchBrushWrapper) c);
        default:
          return (PatternPaintBase) null;
      }
    }

    protected void WriteTransform(PdfWriter2 c)
    {
      Matrix matrix;
      // With no subclass transform, the matrix scales pixels to points times scale and multiplies
      // by the inverted initial transform; otherwise the subclass matrix gets the saved base
      // transform appended.
      if (this.CreateTransform() == null)
      {
        float num = (float) UnitConverter2.PixelsToPoints(1.0);
        // For example, if one pixel is 0.75 points and scale is 2, both diagonal entries are 1.5.
        matrix = new Matrix(num * this.scale, 0.0f, 0.0f, num * this.scale, 0.0f, 0.0f);
        if (this.initialTransform != null)
        {
          // Invert works in place, so a copy is inverted and the stored matrix stays as it was.
          Matrix inverse = this.initialTransform.Clone();
          inverse.Invert();
          matrix.Multiply(inverse);
        }
      }
      else
      {
        matrix = this.CreateTransform().Clone();
        matrix.Multiply(this.baseTransform, MatrixOrder.Append);
      }
      StringBuilder sb = new StringBuilder(64 /*0x40*/);
      sb.Append(StringTable.GetString(-301290160));
      IHeaderWriter.AppendNumbers(matrix.Elements, sb);
      c.WriteRaw(sb.ToString());
    }

    internal override GraphicsUnitKind GetPaintKind() => GraphicsUnitKind.Pattern;

    protected abstract int PatternKind();

    protected abstract Matrix CreateTransform();
}
