/*
 * Lays out and paints one rich text run. The constructor measures the run once, storing its height
 * in OffsetX and its width in OffsetY, and Measure also records the font ascent in OffsetZ. Paint
 * later hands a TextDecoration for the run to the canvas. Font size is the run's size scaled by
 * fontScale, clamped to at least 0.1.
 */
using System;
using System.Drawing;

internal sealed class TextRunLayout : ShapeRenderer8
{
    internal RichTextRun Run;
    private ShapeVisitor visitor;
    private float fontScale;
    private double[] scaleFactors;

    public TextRunLayout(RichTextRun run, ShapeVisitor visitor, float fontScale, double[] scaleFactors)
    {
        this.visitor = visitor;
        this.fontScale = fontScale;
        this.scaleFactors = scaleFactors;
        Run = run;
        SizeF size;
        // A run whose text equals this special value is measured with a substitute text so it
        // still gets a line height; its text is then emptied and its width forced to zero.
        if (Run.buxy == StringTable.xjd(-301373166))
        {
            Run.buxy = StringTable.xjd(-301261468);
            size = Measure(Run);
            Run.buxy = string.Empty;
            size.Width = 0f;
        }
        else
        {
            size = Measure(run);
        }
        OffsetX = size.Height;
        OffsetY = size.Width;
    }

    public override void Paint(DrawingElement canvas, PointF location)
    {
        Draw(canvas, Run, new PointF(location.X, location.Y));
    }

    private SizeF Measure(RichTextRun run)
    {
        MeasuredFont font = CreateFont(run);
        TextDecoration decoration = new TextDecoration(font, Color.Black, new PointF(0f, 0f), run.buxy, run.buxz.IsSuperscript, run.buxz.IsSubscript);
        OffsetZ = decoration.GetFont().GetAscent();
        // Height converts the pixel height of a fixed sample string to points and applies
        // scaleFactors[1]; for example, 16 px at 96 DPI with factor 1 gives 16 × 72 / 96 = 12.
        return new SizeF(
            font.GetMetrics().awtu(run.buxy, font.GetSize()),
            FontMetrics.awtt(run.buxz.Name, (float)run.buxz.DoubleSize, StringTable.xjd(-301367945), font.GetStyle()).Height * 72f / DpiHelper.GetDpi() * (float)scaleFactors[1]);
    }

    private void Draw(DrawingElement canvas, RichTextRun run, PointF location)
    {
        MeasuredFont font = CreateFont(run);
        if (run.buxy.Length > 0)
        {
            Color color = Color.FromArgb(255, run.buxz.Color.R, run.buxz.Color.G, run.buxz.Color.B);
            // Replacing carriage returns changes the run's stored text, not just what is drawn.
            run.buxy = run.buxy.Replace('\r', ' ');
            TextDecoration decoration = new TextDecoration(font, color, new PointF(location.X, location.Y), run.buxy, run.buxz.IsSuperscript, run.buxz.IsSubscript);
            decoration.SetUnderlineType(run.buxz.Underline);
            canvas.ahqk((IDrawable2)decoration);
        }
    }

    private MeasuredFont CreateFont(RichTextRun run)
    {
        float size = Math.Max(0.1f, FontScale.axpv(run.buxz.DoubleSize, fontScale));
        FontStyle style = run.buxz.cffa();
        return MeasuredFont.Create(run.buxz.Name, size, style);
    }
}
