/*
 * Draws text-effect text stretched to fill the shape. An OutlineText is set up with fill colour,
 * outline colour and weight, plus an extruded shadow when the shape has one. The text is measured
 * at FontSize + 12, and the graphics are scaled so the measured box covers the shape's width and
 * height. The string is then drawn with a brush from the shape's fill, and the graphics state is
 * restored at the end.
 */
using Aspose.Cells.Internal.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeTextPlainTextShape2003 : BaseShape
	{
		internal ShapeTextPlainTextShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			AbstractGraphics graphics = _graphics;
			GraphicsState state = graphics.Save();
			graphics.SetSmoothingMode(SmoothingMode.AntiAlias, setFlag: true);
			ShapeShadowStyle shadowStyle = _shape.ShadowStyle;
			ShapeTextEffectFormat textEffectFormat = _shape.TextEffectFormat;
			FontStyle fontStyle = FontStyle.Regular;
			if (textEffectFormat.FontItalic)
			{
				fontStyle = FontStyle.Italic;
			}
			// Opacity 0.5 gives alpha 127 after truncation; depth is the shadow offset minus its
			// origin in points, also truncated to int.
			int alpha = (int)(255.0 * shadowStyle.Opacity);
			int depth = (int)(shadowStyle.OffsetXPt - shadowStyle.OriginXPt);
			ShapeFillFormatType fillFormatType = _shape.Fill.FillFormat.FillFormatType;
			OutlineText outlineText = new OutlineText();
			Color color = _shape.Line.ForeColor;
			// A zero line weight makes the outline colour fully transparent, so no outline shows.
			if (_shape.Line.Weight == 0f)
			{
				color = Color.FromArgb(0, color);
			}
			outlineText.TextOutline(_shape.Fill.FillColor, color, (int)_shape.Line.Weight);
			if (shadowStyle.HasShadow)
			{
				outlineText.EnableShadow(bEnable: true);
				outlineText.SetNullShadow();
				outlineText.Extrude(Color.FromArgb(alpha, (int)shadowStyle.ForeColor.R, (int)shadowStyle.ForeColor.G, (int)shadowStyle.ForeColor.B), depth, new Point((int)shadowStyle.OffsetXPt, (int)shadowStyle.OffsetYPt));
			}
			else
			{
				outlineText.EnableShadow(bEnable: false);
			}
			Font font = new Font(textEffectFormat.FontName, (float)textEffectFormat.FontSize);
			FontFamily family = new FontFamily(font.Name);
			StringFormat stringFormat = new StringFormat();
			float textWidth = 0f;
			float textHeight = 0f;
			// Measuring and drawing both use FontSize + 12, so the scale factors match the drawn
			// glyphs; if measuring fails nothing is drawn, but the disposals and the restore still
			// run.
			bool measured = outlineText.MeasureString(graphics, family, fontStyle, textEffectFormat.FontSize + 12, textEffectFormat.Text, new Point(0, 0), stringFormat, ref textWidth, ref textHeight);
			if (measured)
			{
				// Example: a 200 x 50 shape with text measured at 100 x 25 gives a scale of 2 on
				// both axes.
				float scaleX = _shape.Width / textWidth;
				float scaleY = _shape.Height / textHeight;
				Matrix matrix = new Matrix();
				matrix.Scale(scaleX, scaleY, MatrixOrder.Prepend);
				graphics.MultiplyTransform(matrix, MatrixOrder.Prepend);
				RectangleF rect = new RectangleF(0f, 0f, textWidth, textHeight);
				GraphicsPath path = new GraphicsPath();
				path.AddRectangle(rect);
				Brush fillBrush = UtilShape2003.GetFillBrush(_shape.Fill, path);
				outlineText.TextOutline(fillBrush, color, (int)_shape.Line.Weight);
				// The origin is divided by the scale because the scale is prepended; an
				// OriginalRect at (100, 40) with scale 2 starts drawing at (50, 20), which lands
				// at (100, 40).
				outlineText.DrawString(graphics, family, fontStyle, textEffectFormat.FontSize + 12, textEffectFormat.Text, new Point((int)(_shape.OriginalRect.X / scaleX), (int)(_shape.OriginalRect.Y / scaleY)), stringFormat);
				fillBrush.Dispose();
				path.Dispose();
				matrix.Dispose();
			}
			stringFormat.Dispose();
			family.Dispose();
			font.Dispose();
			_graphics.Restore(state);
		}
	}
}
