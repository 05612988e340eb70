/*
 * Draws the shape as the outline of one custom MoveTo/LineTo path fitted to the shape's rectangle,
 * then draws the base outline. All of this happens inside a saved graphics state, so the
 * anti-alias setting is undone afterwards.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PatternedFillRenderer : ShapeBase {

    internal PatternedFillRenderer(RenderContext type, float x, float y, ShapeOptions2 w) : base(type, x, y, w) {
    }

    internal override void Render() {
        ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[0], new ColorStop[0], null, null, new PathDefinition[] { new PathDefinition(new FormulaOperator[2] {
        FormulaOperator.MoveTo,
        FormulaOperator.LineTo
        }, new long[4] {
        -27273042329608L,
        -27273042329609L,
        -27273042329610L,
        -27273042329611L
        }, 0L, 0L, ArcDirection.None, true, true) }, new BoundPair(-27273042329608L, -27273042329609L), new BoundPair(-27273042329610L, -27273042329611L));
        geometry.SetKind(CustomKind.Custom);

        int i;
        float xLable = 0f;
        float yLable = 0f;
        // The origin is the negated corner of the content bounds, unless xax is set, in which case
        // bucl and bucm supply it.
        if (!buci.xax) {
            xLable = -buci.GetContentBounds().X;
            yLable = -buci.GetContentBounds().Y;
        }
        else {
            xLable = bucl;
            yLable = bucm;
        }

        RectangleF rect = new RectangleF(xLable, yLable, buci.GetRectangle().Width, buci.GetRectangle().Height);
        GraphicsState ss = buce.Save();
        buce.ApplySmoothing(SmoothingMode.AntiAlias, true);

        GraphicsPath recPath = new GraphicsPath();
        recPath.AddRectangle(rect);
        ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), recPath);
        LinePen pen = ShapeGeometry.CreatePen(buci.GetRightHandle());

        GraphicsPath[] gps = geometry.GetPaths(rect.X, rect.Y, rect.Width, rect.Height);
        int num = gps.Length;
        // With no paths, the state is restored and the method returns early, so DrawOutline is not
        // called.
        if (num == 0) {
            recPath.Dispose();
            buce.RestoreState(ss);
            return;
        }

        for (i = 0; i < num; i++) {
            // Each path is disposed right after use, whether or not bera() allowed it to be drawn.
            if (!buci.GetRightHandle().bera()) {
                buce.DrawPath(pen, gps[i]);
            }
            gps[i].Dispose();
        }

        base.DrawOutline();
        buce.RestoreState(ss);
        recPath.Dispose();
    }
}
