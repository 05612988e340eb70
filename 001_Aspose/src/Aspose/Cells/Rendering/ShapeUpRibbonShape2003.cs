/*
 * Draws an up-ribbon as five GraphicsPath pieces that GetPath builds from the shape's bounds: a
 * centre piece, a left piece reaching the left edge, a right piece reaching the right edge, and
 * two small pieces at the centre's lower corners. GetPath recomputes band depth and centre
 * half-width into m_height and m_width on every call, so the fields only hold the values of the
 * latest call. DrawShapeGraph fills every piece before stroking any of them, so all outlines sit
 * above all fills. It then disposes brushes, paths and pen and draws the text.
 */
using Aspose.Cells.Internal.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeUpRibbonShape2003 : BaseShape
	{
		/// <summary>
		/// Half-width of the centre piece; side = width / 2 - m_width is the gap from each outer
		/// edge to the centre piece.
		/// </summary>
		private float m_width;

		/// <summary>
		/// Depth of the band; GetPath's band works out equal to this, since bandTop = height -
		/// m_height.
		/// </summary>
		private float m_height;

		internal ShapeUpRibbonShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
			m_width = 0f;
			m_height = 0f;
		}

		internal override void DrawShapeGraph()
		{
			float x = _shape.X;
			float y = _shape.Y;
			float width = _shape.Width;
			float height = _shape.Height;
			RectangleF rect = new RectangleF(x, y, width, height);
			GarmenixPen pen = UtilShape2003.GetPen(_shape.Line);
			GraphicsPath path = GetPath(x, y, width, height, 0);
			Brush fillBrush = UtilShape2003.GetFillBrush(_shape.Fill, path);
			GraphicsPath path2 = GetPath(x, y, width, height, 1);
			Brush fillBrush2 = UtilShape2003.GetFillBrush(_shape.Fill, path2);
			GraphicsPath path3 = GetPath(x, y, width, height, 2);
			Brush fillBrush3 = UtilShape2003.GetFillBrush(_shape.Fill, path3);
			GraphicsPath path4 = GetPath(x, y, width, height, 3);
			// The two corner pieces get brushes built with the extra 0.8f and 0f arguments, which
			// the other three pieces do not receive.
			Brush fillBrush4 = UtilShape2003.GetFillBrush(_shape.Fill, path4, 0.8f, 0f);
			GraphicsPath path5 = GetPath(x, y, width, height, 4);
			Brush fillBrush5 = UtilShape2003.GetFillBrush(_shape.Fill, path5, 0.8f, 0f);
			// All fills come before any outline, so each stroke lies above every filled piece,
			// including neighbours drawn later.
			if (!_shape.Fill.IsNoFill)
			{
				_graphics.FillPath(fillBrush, path);
				_graphics.FillPath(fillBrush2, path2);
				_graphics.FillPath(fillBrush3, path3);
				_graphics.FillPath(fillBrush4, path4);
				_graphics.FillPath(fillBrush5, path5);
			}
			if (!_shape.Line.IsNoLine)
			{
				_graphics.DrawPath(pen, path);
				_graphics.DrawPath(pen, path2);
				_graphics.DrawPath(pen, path3);
				_graphics.DrawPath(pen, path4);
				_graphics.DrawPath(pen, path5);
			}
			fillBrush.Dispose();
			fillBrush2.Dispose();
			fillBrush3.Dispose();
			fillBrush4.Dispose();
			fillBrush5.Dispose();
			path.Dispose();
			path2.Dispose();
			path3.Dispose();
			path4.Dispose();
			path5.Dispose();
			pen.Dispose();
			// Text is drawn after the paths and pen are disposed; this method saves and restores
			// no graphics state.
			DrawText();
		}

		internal GraphicsPath GetPath(float startX, float startY, float width, float height, int sign)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			// Two adjust values give depth from the first and width from the second. A single
			// value feeds only the dimension its ID selects (327 for depth, 328 for width) and the
			// other takes its default; an ID that is neither leaves both at their defaults. With
			// no values, or more than two, both defaults 5452 and 18753 apply.
			if (_shape.Geometry.AdjustValues.Count == 2)
			{
				// Width is a third of the shape width scaled by the adjust value, so an adjust
				// equal to Proportion gives m_width = Width / 3.
				m_height = _shape.Height * System.Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
				m_width = _shape.Width / 3f * System.Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
			}
			else if (_shape.Geometry.AdjustValues.Count == 1)
			{
				if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327)
				{
					m_height = _shape.Height * System.Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
				}
				else
				{
					m_height = _shape.Height * 5452f / Proportion;
				}
				if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328)
				{
					m_width = _shape.Width / 3f * System.Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
				}
				else
				{
					m_width = _shape.Width / 3f * 18753f / Proportion;
				}
			}
			else
			{
				m_height = _shape.Height * 5452f / Proportion;
				m_width = _shape.Width / 3f * 18753f / Proportion;
			}
			// Example: width 300 with m_width 100 gives side 50, so the centre piece runs from x +
			// 50 to x + 250.
			float side = width / 2f - m_width;
			float bandTop = height - m_height;
			float band = height - bandTop;
			if (sign == 0)
			{
				// Arc boxes are 0.0555 * width wide and band / 2 tall, so 0.0277 * width is their
				// horizontal radius and each line starts where an arc ends. The centre piece is
				// two figures: the band edge at bandTop between two quarter arcs, then a loop up
				// the right side, along the top with rounded corners and down the left side.
				graphicsPath.AddArc(startX + side, startY + bandTop, 0.0555f * width, band / 2f, 180f, 90f);
				graphicsPath.AddLine(startX + side + 0.0277f * width, startY + bandTop, startX + width - 0.0277f * width - side, startY + bandTop);
				graphicsPath.AddArc(startX + width - 0.0555f * width - side, startY + bandTop, 0.0555f * width, band / 2f, -90f, 90f);
				graphicsPath.StartFigure();
				graphicsPath.AddLine(startX + width - side, startY + height - 3f * band / 4f, startX + width - side, startY + band / 4f);
				graphicsPath.AddArc(startX + width - 0.0555f * width - side, startY, 0.0555f * width, band / 2f, 0f, -90f);
				graphicsPath.AddLine(startX + width - side - 0.0277f * width, startY, startX + side + 0.0277f * width, startY);
				graphicsPath.AddArc(startX + side, startY, 0.0555f * width, band / 2f, 270f, -90f);
				graphicsPath.AddLine(startX + side, startY + band / 4f, startX + side, startY + height - 3f * band / 4f);
			}
			else if (sign == 1)
			{
				// The left piece is closed: it runs from the left edge at band depth, down the
				// side, around a fold, and back through a notch whose tip is at x + 0.125 * width.
				graphicsPath.AddLine(startX, startY + band, startX + side, startY + band);
				graphicsPath.AddLine(startX + side, startY + band, startX + side, startY + height - 3f * band / 4f);
				graphicsPath.AddArc(startX + side, startY + bandTop, 0.0555f * width, band / 2f, 180f, -90f);
				graphicsPath.AddLine(startX + side + 0.0277f * width, startY + height - band / 2f, startX + side + 0.1f * width, startY + height - band / 2f);
				graphicsPath.AddArc(startX + side + 0.0722f * width, startY + bandTop + band / 2f, 0.0555f * width, band / 2f, 270f, 180f);
				graphicsPath.AddLine(startX, startY + height, startX + 0.125f * width, startY + band + bandTop / 2f);
				graphicsPath.AddLine(startX + 0.125f * width, startY + band + bandTop / 2f, startX, startY + band);
				graphicsPath.CloseFigure();
			}
			else if (sign == 2)
			{
				// The right piece mirrors the left one, with its notch tip at x + 0.875 * width.
				graphicsPath.AddLine(startX + width, startY + band, startX + width - side, startY + band);
				graphicsPath.AddLine(startX + width - side, startY + band, startX + width - side, startY + height - 3f * band / 4f);
				graphicsPath.AddArc(startX + width - 0.0555f * width - side, startY + bandTop, 0.0555f * width, band / 2f, 0f, 90f);
				graphicsPath.AddArc(startX + width - side - 0.1277f * width, startY + bandTop + band / 2f, 0.0555f * width, band / 2f, 270f, -180f);
				graphicsPath.AddLine(startX + width, startY + height, startX + 0.875f * width, startY + band + bandTop / 2f);
				graphicsPath.AddLine(startX + 0.875f * width, startY + band + bandTop / 2f, startX + width, startY + band);
				graphicsPath.CloseFigure();
			}
			else if (sign == 3)
			{
				graphicsPath.AddArc(startX + side, startY + bandTop, 0.0555f * width, band / 2f, 270f, -180f);
				graphicsPath.AddArc(startX + side + 0.0722f * width, startY + bandTop + band / 2f, 0.0555f * width, band / 2f, 270f, 90f);
				graphicsPath.StartFigure();
				graphicsPath.AddLine(startX + side + 0.1277f * width, startY + height - band / 4f, startX + side + 0.1277f * width, startY + bandTop);
				graphicsPath.AddLine(startX + side + 0.1277f * width, startY + bandTop, startX + side + 0.0277f * width, startY + bandTop);
			}
			else
			{
				graphicsPath.AddArc(startX + width - 0.0555f * width - side, startY + bandTop, 0.0555f * width, band / 2f, 270f, 180f);
				graphicsPath.AddArc(startX + width - side - 0.1277f * width, startY + bandTop + band / 2f, 0.0555f * width, band / 2f, 270f, -90f);
				graphicsPath.StartFigure();
				graphicsPath.AddLine(startX + width - side - 0.1277f * width, startY + height - band / 4f, startX + width - side - 0.1277f * width, startY + bandTop);
				graphicsPath.AddLine(startX + width - side - 0.1277f * width, startY + bandTop, startX + width - side - 0.0277f * width, startY + bandTop);
			}
			return graphicsPath;
		}
	}
}
