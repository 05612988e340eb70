/*
 * Paints a text label with an optional reflection. It configures colour and effects on a
 * TextEffectPainter, measures the text, then fills a brush over the measured rectangle and draws
 * the text again. The graphics state is saved first and restored at the end, so the smoothing
 * change does not leak to later drawing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class LabelPainter : ShapeBase
{
	internal LabelPainter(RenderContext gs, float x, float y, ShapeOptions2 gs3)
		: base(gs, x, y, (ShapeObject)gs3)
	{
	}

	internal override void DrawLabel()
	{
		RenderContext canvas = base.buce;
		GraphicsState graphicsState = base.buce.Save();
		canvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		GeometryRecord drawParameters = base.buci.GetLine();
		ExportOptions3 fillOptions = base.buci.GetShadow();
		FontStyle fontStyle = FontStyle.Regular;
		if (fillOptions.IsLocked())
		{
			fontStyle = FontStyle.Italic;
		}
		// Scales the fraction from axuc() into 0 to 255 and truncates; 0.5 gives 127.
		int alpha = (int)(255.0 * drawParameters.axuc());
		int distance = (int)(drawParameters.axud() - drawParameters.axuo());
		TextEffectPainter painter = new TextEffectPainter();
		Color color = base.buci.GetRightHandle().berc();
		// A berj() value of zero keeps the colour's RGB but makes it fully transparent.
		if (base.buci.GetRightHandle().berj() == 0f)
		{
			color = Color.FromArgb(0, color);
		}
		painter.Fill(base.buci.GetLeftHandle().aqmc(), color, (int)base.buci.GetRightHandle().berj());
		if (drawParameters.axuq())
		{
			painter.SetSmooth(true);
			painter.Reset();
			painter.SetReflection(Color.FromArgb(alpha, (int)drawParameters.axua().R, (int)drawParameters.axua().G, (int)drawParameters.axua().B), distance, new Point((int)drawParameters.axud(), (int)drawParameters.axue()));
		}
		else
		{
			painter.SetSmooth(false);
		}
		Font font = new Font(fillOptions.Suffix(), fillOptions.Precision());
		FontFamily fontFamily = new FontFamily(font.Name);
		StringFormat format = new StringFormat();
		float width = 0f;
		float height = 0f;
		// This overload reports the text extent through width and height. When it returns false,
		// the brush fill and the second draw are skipped. The text size is Precision() plus 12.
		if (painter.DrawString(canvas, fontFamily, fontStyle, fillOptions.Precision() + 12, fillOptions.Prefix(), new Point(-10, 0), format, ref width, ref height))
		{
			RectangleF rect = new RectangleF(0f, 0f, width, height);
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(rect);
			Brush brush = ShapeGeometry.CreateFillBrush(base.buci.GetLeftHandle(), path);
			painter.Fill(brush, color, (int)base.buci.GetRightHandle().berj());
			painter.DrawString(canvas, fontFamily, fontStyle, fillOptions.Precision() + 12, fillOptions.Prefix(), new Point(-10, 0), format);
			brush.Dispose();
			path.Dispose();
		}
		format.Dispose();
		fontFamily.Dispose();
		font.Dispose();
		base.buce.RestoreState(graphicsState);
	}
}
