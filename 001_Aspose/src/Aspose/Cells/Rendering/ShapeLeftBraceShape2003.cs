using System;
using System.Drawing;
using System.Drawing.Drawing2D;
#if NET7_0_OR_GREATER
using Aspose.Cells.Internal.Rendering;
#endif
#if NET30_OR_GREATER && !NETSTANDARD
#else
using Aspose.Cells.Internal.Rendering;
#endif

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Left brace shape.
    /// </summary>
    internal class ShapeLeftBraceShape2003 : BaseShape
    {
		internal ShapeLeftBraceShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
		{

		}
        internal override void DrawShapeGraph()
        {
			float x = _x;
			float y = _y;
			float width = _shape.OriginalRect.Width;
			float height = _shape.OriginalRect.Height;
            GraphicsState gs = _graphics.Save();
			_graphics.SetSmoothingMode(SmoothingMode.AntiAlias, canoverrideSetValue: true);
			RectangleF rectangle = new RectangleF(_x, _y, width, height);
			Brush fillBrush = UtilShape2003.GetFillBrush(_shape.Fill, rectangle);
			GarmenixPen pen = UtilShape2003.GetPen(_shape.Line);
			float num = 0f;
			float num2 = 0f;
			if (_shape.Geometry.AdjustValues.Count == 2)
			{
				num = height * Convert.ToSingle(_shape.Geometry.AdjustValues[0].Value) / (Proportion * 1f);
				num2 = height * Convert.ToSingle(_shape.Geometry.AdjustValues[1].Value) / Proportion;
			}
			else if (_shape.Geometry.AdjustValues.Count == 1)
			{
				if (_shape.Geometry.AdjustValues[0].ID == 327)
				{
					num = height * Convert.ToSingle(_shape.Geometry.AdjustValues[0].Value) / (Proportion * 1f);
				}
				else
				{
					num = height / 10f;
				}
				if (_shape.Geometry.AdjustValues[0].ID == 328)
				{
					num2 = height * Convert.ToSingle(_shape.Geometry.AdjustValues[0].Value) / Proportion;
				}
				else
				{
					num2 = 3f * height / 6f;
				}
			}
			else
			{
				num = height / 10f;
				num2 = 3f * height / 6f;
			}
            switch (_shape.LineDrawType)
            {
            case 1:
            case 2:
                if (!_shape.Fill.IsNoFill)
                {
                    GraphicsPath graphicsPath = new GraphicsPath();
                    graphicsPath.AddArc(x + width / 2f, y, width, 2f * num, 270f, -90f);
                    graphicsPath.AddLine(x + width / 2f, y + num, x + width / 2f, y + num2 - num);
                    graphicsPath.AddArc(x - width / 2f, y + num2 - 2f * num, width, 2f * num, 0f, 90f);
                    graphicsPath.AddArc(x - width / 2f, y + num2, width, 2f * num, 270f, 90f);
                    graphicsPath.AddLine(x + width / 2f, y + num2 + num, x + width / 2f, y + height - num);
                    graphicsPath.AddArc(x + width / 2f, y + height - 2f * num, width, 2f * num, 180f, -90f);
                    graphicsPath.CloseFigure();
                    _graphics.FillPath(fillBrush, graphicsPath);
                    graphicsPath.Dispose();
                }
                if (!_shape.Line.IsNoLine)
                {
                    _graphics.DrawArc(pen, x + width / 2f, y, width, 2f * num, 270f, -90f);
                    _graphics.DrawArc(pen, x - width / 2f, y + num2 - 2f * num, width, 2f * num, 0f, 90f);
                    _graphics.DrawArc(pen, x - width / 2f, y + num2, width, 2f * num, 270f, 90f);
                    _graphics.DrawArc(pen, x + width / 2f, y + height - 2f * num, width, 2f * num, 180f, -90f);
                    _graphics.DrawLine(pen, x + width / 2f, y + num, x + width / 2f, y + num2 - num);
                    _graphics.DrawLine(pen, x + width / 2f, y + num2 + num, x + width / 2f, y + height - num);
                }
                break;
            case 3:
            case 4:
                if (!_shape.Fill.IsNoFill)
                {
                    GraphicsPath graphicsPath2 = new GraphicsPath();
                    graphicsPath2.AddArc(x - width / 2f, y, width, 2f * num, 270f, 90f);
                    graphicsPath2.AddLine(x + width / 2f, y + num, x + width / 2f, y + num2 - num);
                    graphicsPath2.AddArc(x + width / 2f, y + num2 - 2f * num, width, 2f * num, 180f, -90f);
                    graphicsPath2.AddArc(x + width / 2f, y + num2, width, 2f * num, 270f, -90f);
                    graphicsPath2.AddLine(x + width / 2f, y + num2 + num, x + width / 2f, y + height - num);
                    graphicsPath2.AddArc(x - width / 2f, y + height - 2f * num, width, 2f * num, 0f, 90f);
                    graphicsPath2.CloseFigure();
                    _graphics.FillPath(fillBrush, graphicsPath2);
                    graphicsPath2.Dispose();
                }
                if (!_shape.Line.IsNoLine)
                {
                    _graphics.DrawArc(pen, x - width / 2f, y, width, 2f * num, 270f, 90f);
                    _graphics.DrawArc(pen, x + width / 2f, y + num2 - 2f * num, width, 2f * num, 180f, -90f);
                    _graphics.DrawArc(pen, x + width / 2f, y + num2, width, 2f * num, 270f, -90f);
                    _graphics.DrawArc(pen, x - width / 2f, y + height - 2f * num, width, 2f * num, 0f, 90f);
                    _graphics.DrawLine(pen, x + width / 2f, y + num, x + width / 2f, y + num2 - num);
                    _graphics.DrawLine(pen, x + width / 2f, y + num2 + num, x + width / 2f, y + height - num);
                }
                break;
            }
            DrawText();
            if (fillBrush != null)
            {
                fillBrush.Dispose();
            }
            _graphics.Restore(gs);
        }

    }
}
