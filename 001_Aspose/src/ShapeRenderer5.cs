/*
 * Renders a shape from its geometry object: it strokes the outline, fills the body, and draws
 * either plain text or WordArt scaled to the shape's bounds. Both drawing passes return early when
 * the geometry is a PathShape5 that reports a closed path. Each pass gets its path from
 * GetGraphicsPath, stores it on the shape object with SetPath, and wraps its work in
 * Save/RestoreState so smoothing changes do not carry over to later drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

internal sealed class ShapeRenderer5 : ShapeBase
{
	internal ShapeRenderer5(RenderContext context, float dpiX, float dpiY, ShapeOptions2 options) : base(context, dpiX, dpiY, (ShapeObject)options)
	{
	}

	/// <summary>
	/// Strokes the edge path (edgeType 1) with a pen built from the right handle; no brush is used
	/// here.
	/// </summary>
	internal override void FillShape(RenderContext g, float x, float y, float width, float height)
	{
		if (shapeObject.geometry is PathShape5 && ((PathShape5)shapeObject.geometry).IsClosedPath())
		{
			return;
		}
		RectangleF rect = new RectangleF(x, y, width, height);
		GraphicsPath path = GetGraphicsPath(rect, 1);
		shapeObject.SetPath(path);
		GraphicsState gState = g.Save();
		g.ApplySmoothing(SmoothingMode.AntiAlias, true);
		LinePen pen = ShapeGeometry.CreatePen(shapeObject.GetRightHandle());
		// Lines of weight 2 or more switch from AntiAlias to HighQuality smoothing.
		if (shapeObject.GetRightHandle().GetWeight() >= 2f)
		{
			g.ApplySmoothing(SmoothingMode.HighQuality, true);
		}
		g.DrawPath(pen, path);
		g.RestoreState(gState);
	}

	internal override void DrawShape(RenderContext g, float x, float y, float width, float height)
	{
		if (shapeObject.geometry is PathShape5 && ((PathShape5)shapeObject.geometry).IsClosedPath())
		{
			return;
		}
		// isDrawing stays true for the whole pass and is cleared on each return path.
		isDrawing = true;
		RectangleF rect = new RectangleF(x, y, width, height);
		GraphicsPath path = GetGraphicsPath(rect, 2);
		if (path == null)
		{
			isDrawing = false;
			return;
		}
		GraphicsState gState = g.Save();
		g.ApplySmoothing(SmoothingMode.AntiAlias, true);
		// Read before CheckColor runs, so the original transparency can be put back afterwards.
		float transparency = shapeObject.GetLeftHandle().GetFillFormat().GetColorInfo().GetTransparency();
		bool isSetted = this.CheckColor(shapeObject);
		shapeObject.SetPath(path);
		// With no shadow the path is filled directly with a brush from the left handle; with a
		// shadow, DrawingBackground does the fill.
		if (shapeObject.shape.ShadowEffect.GetShadow() == null)
		{
			Brush brs = ShapeGeometry.CreateFillBrush(shapeObject.GetLeftHandle(), path);

			g.FillPath(brs, path);
			brs.Dispose();
		}
		else
		{
			DrawingBackground(g, x, y, width, height);
		}
		// Non-short-circuit &: both flags are read, and the transparency is restored only when
		// both are true.
		if (colorChanged & isSetted)
		{
			shapeObject.GetLeftHandle().GetFillFormat().GetColorInfo().SetTransparency(transparency);
		}
		g.RestoreState(gState);
		isDrawing = false;
	}

	internal override GraphicsPath CreatePath(RectangleF rect)
	{
		return GetGraphicsPath(rect, 0);
	}

	/// <summary>
	/// edgeType 0 requests neither path variant, 1 sets the first flag and 2 the second; any other
	/// value behaves like 0.
	/// </summary>
	internal GraphicsPath GetGraphicsPath(RectangleF rect, int edgeType)
	{
		return shapeObject.geometry.BuildPath(rect, edgeType == 1, edgeType == 2);
	}

	internal override void DrawContent()
	{
		if (shapeObject.shape.IsWordArt)
		{
			this.DrawWordArt();
		}
		else
		{
			RectangleF rectangle = shapeObject.geometry.AdjustBounds(shapeObject.GetRectangle());
			base.RenderText(rectangle);
		}
	}

	private void DrawWordArt()
	{
		int type = shapeObject.GetShadow().GetSize();
		FontFamily fontFamily = new FontFamily(shapeObject.GetShadow().GetFamilyName());
		FontStyle fontStyle = FontStyle.Regular;
		PathShape5 pic = shapeObject.geometry as PathShape5;
		OutlinedTextPainter m = null;
		m = new OutlinedTextPainter();
		m.ConfigureColor(shapeObject.GetLeftHandle().GetColor(), shapeObject.GetRightHandle().GetColor(), (int)shapeObject.GetRightHandle().GetWeight());

		StringFormat style = (StringFormat)StringFormat.GenericTypographic.Clone();
		// Overflow on both axes lifts the line limit and black-box fitting; clipping on both axes,
		// with IsEnabled, removes NoClip so the text is clipped.
		if (shapeObject.shape.TextHorizontalOverflow == TextOverflowType.Overflow && shapeObject.shape.TextVerticalOverflow == TextOverflowType.Overflow)
		{
			style.FormatFlags &= ~StringFormatFlags.LineLimit;
			style.FormatFlags &= ~StringFormatFlags.FitBlackBox;
		}
		else if (shapeObject.shape.TextHorizontalOverflow == TextOverflowType.Clip && shapeObject.shape.TextVerticalOverflow == TextOverflowType.Clip && shapeObject.IsEnabled())
		{
			style.FormatFlags &= ~StringFormatFlags.NoClip;
		}
		if (!shapeObject.wrapText)
		{
			style.FormatFlags |= StringFormatFlags.NoWrap;
		}
		if (shapeObject.IsTextShape() && shapeObject.GetText().Length > 1)
		{
			style.Alignment = StringAlignment.Near;
			style.LineAlignment = StringAlignment.Near;
		}
		if (shapeObject.IsTextShape())
		{
			style.FormatFlags &= ~StringFormatFlags.LineLimit;
		}
		float sourceWidth = 0f;
		float sourceHeight = 0f;
		// This first call only measures: it returns the text's natural width and height, and the
		// rest runs only when it returns true.
		if (m.DrawString(canvas, fontFamily, fontStyle, type, shapeObject.GetText(), new Point(0, 0), style, ref sourceWidth, ref sourceHeight))
		{
			canvas.Save();
			RectangleF shapeBounds = shapeObject.GetRectangle();
			// Maps the measured text onto the shape bounds; for example, a 200×50 rectangle with
			// 100×25 text gives scales of 2 and 2.
			float scaleWidth = shapeBounds.Width / sourceWidth;
			shapeBounds = shapeObject.GetRectangle();
			float scaleHeight = shapeBounds.Height / sourceHeight;
			// Appended order means scaling is applied first, then the rotation and the geometry's
			// own transform.
			canvas.ScaleTransform(scaleWidth, scaleHeight, MatrixOrder.Append);
			if (pic.Transform != null)
			{
				float angle = (float)((double)pic.LineWidth * Math.PI / 180.0);
				canvas.RotateTransform(angle, MatrixOrder.Append);
				canvas.MultiplyTransform(pic.Transform, MatrixOrder.Append);
			}
			if (shapeObject.GetLine().HasEffect())
			{
				GraphicsState gState2 = canvas.Save();
				GeometryRecord vectorColorEffect = shapeObject.GetLine();
				canvas.TranslateTransform((float)vectorColorEffect.GetOffsetX(), (float)vectorColorEffect.GetOffsetY(), MatrixOrder.Append);
				// The effect copy is drawn at the effect's X/Y offset with an alpha taken from its
				// transparency (0.5 gives 127), and it is painted before the main text so it sits
				// underneath.
				int alpha = (int)(255.0 * vectorColorEffect.GetTransparency());
				Color color = vectorColorEffect.GetColor();
				byte red = color.R;
				color = vectorColorEffect.GetColor();
				byte green = color.G;
				color = vectorColorEffect.GetColor();
				Brush fb = new SolidBrush(Color.FromArgb(alpha, (int)red, (int)green, (int)color.B));
				m.ConfigureBrush(fb, vectorColorEffect.GetColor(), (int)shapeObject.GetRightHandle().GetWeight());
				m.DrawString(canvas, fontFamily, fontStyle, type, shapeObject.GetText(), new Point(0, 0), style);
				fb.Dispose();
				canvas.RestoreState(gState2);
			}
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(shapeObject.GetRectangle());
			// The main pass fills the text with a brush built over the shape rectangle and
			// outlines it in the right-handle color and weight.
			Brush brush = ShapeGeometry.CreateFillBrush(shapeObject.GetLeftHandle(), path);
			m.ConfigureBrush(brush, shapeObject.GetRightHandle().GetColor(), (int)shapeObject.GetRightHandle().GetWeight());
			m.DrawString(canvas, fontFamily, fontStyle, type, shapeObject.GetText(), new Point(0, 0), style);
			brush.Dispose();
			path.Dispose();
		}
	}
}
