/*
 * Draws a brace-pair shape and then its text. DrawShape takes one adjust value from the first
 * frame entry, defaulting to 1800. It builds a ShapeGeometry2 from the static path tables in a
 * 21600 by 21600 space and renders it rotated, inside a saved graphics state. DrawText recomputes
 * the same adjust value to inset the text rectangle, adds alignment padding, and draws oriented
 * text unless the text equals a fixed table string. Both methods read the same frame entry, so the
 * shape and the text inset stay in step.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Drawing.Text;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;

internal sealed class WordArtShapeRenderer : ShapeBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    int[] adjustValues = new int[] { 1800 };
    internal WordArtShapeRenderer(RenderContext canvas, float vertices, float texturedPattern, ShapeRenderer2 depth) : base(canvas, vertices, texturedPattern, (ShapeObject)depth)
    { }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    static readonly System.Drawing.Point[] pathVertices = new System.Drawing.Point[] {
        new Point(-2147483644, 0),
        new Point(-2147483648, -2147483647),
        new Point(-2147483648, -2147483642),
        new Point(0, 10800),
        new Point(-2147483648, -2147483641),
        new Point(-2147483648, -2147483646),
        new Point(-2147483644, 21600),
        new Point(-2147483640, 21600),
        new Point(-2147483645, -2147483646),
        new Point(-2147483645, -2147483641),
        new Point(21600, 10800),
        new Point(-2147483645, -2147483642),
        new Point(-2147483645, -2147483647),
        new Point(-2147483640, 0),
        new Point(-2147483644, 0),
        new Point(-2147483644, 0),
        new Point(-2147483648, -2147483647),
        new Point(-2147483648, -2147483642),
        new Point(0, 10800),
        new Point(-2147483648, -2147483641),
        new Point(-2147483648, -2147483646),
        new Point(-2147483644, 21600),
        new Point(-2147483640, 21600),
        new Point(-2147483645, -2147483646),
        new Point(-2147483645, -2147483641),
        new Point(21600, 10800),
        new Point(-2147483645, -2147483642),
        new Point(-2147483645, -2147483647),
        new Point(-2147483640, 0)
    };
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    static readonly ushort[] segmentInfo = new ushort[] {
        42753, 1, 43009,
        42753, 1, 43009,
        1, 42753, 1, 43009,
        42753, 1, 43009,
        1, 24576, 32784, 42753, 1, 43009,
        42753, 1, 43009,
        32768, 42753, 1, 43009,
        42753, 1, 43009,
        32768
    };
    /// <summary>
    /// Midpoints of the top, left, bottom and right edges of the 21600 by 21600 square.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    static readonly System.Drawing.Point[] connectionPoints = new System.Drawing.Point[] {
        new Point(10800, 0),
        new Point(0, 10800),
        new Point(10800, 21600),
        new Point(21600, 10800)
    };
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    static readonly PathCommand3[] formulas = new PathCommand3[] {
        new PathCommand3(24576, 320, 327, 0),
        new PathCommand3(24576, 321, 327, 0),
        new PathCommand3(40960, 323, 0, 327),
        new PathCommand3(40960, 322, 0, 327),
        new PathCommand3(8193, 1024, 2, 1),
        new PathCommand3(8193, 327, 2, 1),
        new PathCommand3(32768, 10800, 0, 327),
        new PathCommand3(32768, 21600, 0, 1030),
        new PathCommand3(40960, 322, 0, 1029),
        new PathCommand3(8193, 327, 1, 3),
        new PathCommand3(24576, 1033, 327, 0),
        new PathCommand3(24576, 320, 1034, 0),
        new PathCommand3(24576, 321, 1033, 0),
        new PathCommand3(40960, 322, 0, 1034),
        new PathCommand3(40960, 323, 0, 1033)
    };
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    static readonly PointPair[] textRectangles = new PointPair[] {
        new PointPair(new Point(-2147483637, -2147483636), new Point(-2147483635, -2147483634)),
    };
    internal override void DrawShape()
    {
        // The bounds are truncated to int, and the float rectangle below is built from these
        // truncated values.
        int x1 = (int)this.RenderContext2.GetLeft();
        int y1 = (int)this.RenderContext2.GetTop();
        int w = (int)this.RenderContext2.GetWidth();
        int h = (int)this.RenderContext2.GetHeight();
        RectangleF rect = new RectangleF(x1, y1, w, h);
        GraphicsState state = GraphicsCanvas.Save();
        GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
        int val = 0;
        // The row of the first frame entry becomes the single adjust value.
        if (this.RenderContext2.GetFrame().buyr.Count > 0)
        {
            val = Convert.ToInt32(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow());
            this.adjustValues = new int[] { val };
        }
        else
            this.adjustValues = new int[] { 1800 };

        ShapeGeometry2 path = new ShapeGeometry2(pathVertices, segmentInfo, formulas, this.adjustValues, textRectangles, 21600, 21600, Int32.MinValue, Int32.MinValue, connectionPoints);
        // The left handle's colour is set to white before aqmc reads it for the renderer, so this
        // must stay ahead of that call.
        if (this.RenderContext2.GetLeftHandle().aqme())
        {
            RenderContext2.GetLeftHandle().aqma(Color.White);
        }
        ShapeRenderer3 gshape = new ShapeRenderer3(ShapeKind4.BracePair, x1, y1, w, h, RenderContext2.GetRightHandle().berc(), RenderContext2.GetRightHandle().berj(), RenderContext2.GetLeftHandle().aqmc(), path);
        // Rotation is applied before the draw call that uses the canvas and rectangle.
        gshape.kzo((float)this.RenderContext2.GetRotation());
        gshape.kzo(GraphicsCanvas, RenderContext2, rect);

        // Text is drawn before the state saved above is restored.
        DrawText();
        GraphicsCanvas.RestoreState(state);

    }
    internal override void DrawText()
    {

        GraphicsCanvas.Restore();
        float val;
        float wide, height, span;
        RectangleF textRect = this.RenderContext2.GetRectangle();
        val = 0;
        System.Drawing.RectangleF rect = this.RenderContext2.GetRectangle();
        wide = rect.Width;
        rect = this.RenderContext2.GetRectangle();
        height = rect.Height;
        if (this.RenderContext2.GetFrame().buyr.Count > 0)
        {
            val = Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow());
        }
        else
        {
            // This fallback matches the 1800 used by DrawShape, so shape and text insets agree
            // when no adjust value exists.
            val = 1800;
        }
        // The inset scales the adjust value by the shorter side over ShapeScale; for example, val
        // 1800, a 120 by 300 rectangle and a ShapeScale of 21600 give ra = 10.
        float ra = (val * (wide > height ? height : wide)) / (float)ShapeScale;

        // Unless bera is true, Inflate with negative amounts shrinks each side. The horizontal
        // shrink is (ra + berj * 16) / 2 and the vertical shrink is berj * 16 / 2; for example, ra
        // 10 and berj 1 trim 13 from each side and 8 from top and bottom.
        if (!this.RenderContext2.GetRightHandle().bera())
        {
            textRect.Inflate(-(ra + this.RenderContext2.GetRightHandle().berj() * 16) / 2, -(this.RenderContext2.GetRightHandle().berj() * 16) / 2);
        }
        // span is padding that QuarterValue derives from the font size.
        span = BrushFactory2.QuarterValue(this.RenderContext2.GetFont().Size);
        // Left or Top alignment moves the left edge in by span, and Bottom or Right alignment
        // narrows the width. Each applies only when the matching text-body value (bnpw or bnpy) is
        // zero.
        if (this.RenderContext2.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Left || this.RenderContext2.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Top)
        {
            if (this.RenderContext2.GetTextBody().bnpw() == 0)
                textRect.X += span;
        }
        else if (this.RenderContext2.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Bottom || this.RenderContext2.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Right)
        {
            if (this.RenderContext2.GetTextBody().bnpy() == 0)
                textRect.Width -= span;
        }
        // Returns without drawing when the text equals this table string.
        if (this.RenderContext2.GetText().Equals(StringTable.xjd(-301373166)))
            return;
        BrushFactory2.DrawOrientedText(this.GraphicsCanvas, this.RenderContext2, textRect, this.RenderContext2.GetText(), this.RenderContext2.GetOrientation(), this.RenderContext2.GetFont(), this.RenderContext2.GetFontColor(), this.RenderContext2.GetHorizontalAlignment(), this.RenderContext2.GetVerticalAlignment());
    }
}
